using UnityEngine;

public class WaitForScrapsRecycled : MonoBehaviour {

    void FixedUpdate () {
	    Recycler.Instance.OnAmmoReloaded += () => SendMessage( "StepOutVerified", SendMessageOptions.DontRequireReceiver );
	}
}
