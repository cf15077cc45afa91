using UnityEngine;

public class WaitForEnnemiesDead : MonoBehaviour {
    
	void Start ()
	{
	    YAMGEnemiesSpawn.Instance.OnSpawnsEmpty += () =>
	    {
	        SendMessage("StepInVerified", SendMessageOptions.DontRequireReceiver);
	    };
	}

}
