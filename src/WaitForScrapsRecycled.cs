/*
 * Sends StepOutVerified each time the recycler reports ammo reloaded; the stored delegate lets
 * OnDestroy remove the same handler.
 */
using UnityEngine;

public class WaitForScrapsRecycled : MonoBehaviour {

    private Recycler.AmmoEvent _ammoReloaded;

    void Start () {
	    Recycler.Instance.OnAmmoReloaded += _ammoReloaded = () => SendMessage( "StepOutVerified", SendMessageOptions.DontRequireReceiver );
	}

    void OnDestroy () {
        Recycler.Instance.OnAmmoReloaded -= _ammoReloaded;
    }
}
