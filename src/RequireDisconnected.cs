/*
 * Condition that holds only while the ship reports not being connected.
 */
using Assets.Props.Player;
using UnityEngine;

public class RequireDisconnected : SineQuaNon {

    public override bool Query() {
        return !SpaceShip.Instance.IsConnected;
    }
}
