using Assets.Props.Player;
using UnityEngine;

public class WaitForConnectToBase : MonoBehaviour {
    // Update is called once per frame
    void Update () {
	    if (SpaceShip.Instance.IsConnected)
            SendMessage("StepOutVerified");
	}
}
