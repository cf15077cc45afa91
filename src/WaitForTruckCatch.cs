using UnityEngine;

public class WaitForTruckCatch : MonoBehaviour
{
    void Start () {
	    Recycler.Instance.OnAmmoTypeChanged += ( type, color ) => SendMessage( "StepInVerified" );
	}
}
