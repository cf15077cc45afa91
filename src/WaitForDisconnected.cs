/*
 * On every frame the ship is disconnected, sends StepInVerified and/or StepOutVerified per the
 * flags; TutorialStep ignores ones it isn't waiting for.
 */
using Assets.Props.Player;
using UnityEngine;

public class WaitForDisconnected : MonoBehaviour {

    public bool SendStepIn, SendStepOut;
	
	// Update is called once per frame
	void Update () 
    {
	    if ( SpaceShip.Instance.IsConnected )
	        return;
	    if (SendStepIn)
            SendMessage( "StepInVerified");
	    if (SendStepOut)
            SendMessage("StepOutVerified");
	}
}
