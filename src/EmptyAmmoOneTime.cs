/*
 * When the recycler reports empty ammo and no garbage remains, sends StepInVerified to this
 * object.
 */
using UnityEngine;

public class EmptyAmmoOneTime : MonoBehaviour {

    /// <summary>
    /// Kept so OnDestroy removes the same delegate that Start added.
    /// </summary>
    private Recycler.AmmoEvent _ammoEmpty;

    private void Start () {
	    Recycler.Instance.OnAmmoEmpty += _ammoEmpty = () => {
            if ( AGarbage.AllGarbages.Count == 0 )
                SendMessage( "StepInVerified" );
        };
	}

    private void OnDestroy () {
        Recycler.Instance.OnAmmoEmpty -= _ammoEmpty;
    }
}
