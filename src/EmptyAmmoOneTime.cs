using UnityEngine;

public class EmptyAmmoOneTime : MonoBehaviour {

    private void Start () {
	    Recycler.Instance.OnAmmoEmpty += () => {
            if ( AGarbage.AllGarbages.Count == 0 )
                SendMessage( "StepInVerified" );
        };
	}
}
