/*
 * Spawns a flash explosion whenever this object is destroyed, except while the application is
 * quitting.
 */
using UnityEngine;

public class TriggerExplode : MonoBehaviour
{
    public GameObject FlashExplode;
    
    private bool _quitting;
    
    private void OnApplicationQuit()
    {
        // Unity calls OnApplicationQuit before objects are torn down, so the flag is already set
        // when OnDestroy runs at exit.
        _quitting = true;
    }
    
    private void OnDestroy()
    {    
        if(!_quitting)
        {
            Instantiate(FlashExplode);
        }
    }
}
