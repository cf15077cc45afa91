/*
 * Sends StepInVerified when the spawner reports its spawns empty. The handler is kept in a field
 * so OnDestroy can remove that same delegate.
 */
using UnityEngine;

public class WaitForEnnemiesDead : MonoBehaviour {
    
	private YAMGEnemiesSpawn.SpawnEvent _spawnsEmpty;

	void Start ()
	{
	    YAMGEnemiesSpawn.Instance.OnSpawnsEmpty += _spawnsEmpty = () =>
	    {
	        SendMessage("StepInVerified", SendMessageOptions.DontRequireReceiver);
	    };
	}

	void OnDestroy ()
	{
	    YAMGEnemiesSpawn.Instance.OnSpawnsEmpty -= _spawnsEmpty;
	}

}
