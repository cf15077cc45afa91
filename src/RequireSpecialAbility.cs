/*
 * Condition that holds only while the ship's CurrentSpecialAbility is not null.
 */
using Assets.Props.Player;
using UnityEngine;

public class RequireSpecialAbility : SineQuaNon {

    public override bool Query() {
        return SpaceShip.Instance.CurrentSpecialAbility != null;
    }
}
