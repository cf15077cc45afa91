/*
 * Condition that holds only while the ship's CurrentBigGun is not null.
 */
using Assets.Props.Player;
using UnityEngine;

public class RequireBigGun : SineQuaNon {

    public override bool Query() {
        return SpaceShip.Instance.CurrentBigGun != null;
    }
}
