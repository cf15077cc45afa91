/*
 * Every two seconds, starting after one, compares the player ship's position with the previous
 * sample. It sends StepOutVerified whenever the position has changed.
 */
using UnityEngine;
using Assets.Props.Player;
using Assets.Props.Init;

public class WaitForCannonMove : MonoBehaviour {
    private Vector3 _lastPlayerPosition;

    void Start()
    {
        _lastPlayerPosition = SpaceShip.Instance.transform.position;
        InvokeRepeating("DoCheckForMove", 1f, 2f);
    }

    void DoCheckForMove()
    {
        if (_lastPlayerPosition != SpaceShip.Instance.transform.position)
        {
            SendMessage("StepOutVerified", SendMessageOptions.DontRequireReceiver);
        }
        _lastPlayerPosition = SpaceShip.Instance.transform.position;
    }
}
