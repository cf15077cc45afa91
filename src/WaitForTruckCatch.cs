/*
 * Sends StepInVerified whenever the recycler's ammo type changes, ignoring the type and colour;
 * OnDestroy removes the stored delegate.
 */
using UnityEngine;

public class WaitForTruckCatch : MonoBehaviour
{
    private Recycler.AmmoTypeChangedEvent _ammoTypeChanged;

    void Start () {
	    Recycler.Instance.OnAmmoTypeChanged += _ammoTypeChanged = ( type, color ) => SendMessage( "StepInVerified" );
	}

    void OnDestroy () {
        Recycler.Instance.OnAmmoTypeChanged -= _ammoTypeChanged;
    }
}
