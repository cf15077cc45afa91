/*
 * When the game mode's target group equals IfTargetIs, switches this object's Selectable, if there
 * is one, to color-tint transitions.
 */
using UnityEngine;
using UnityEngine.UI;
using Assets.Props.Init;

public class TintTransitionFeature : SpecificFeature
{
    public GameMode.TargetGroups IfTargetIs;

    protected override bool CheckCondition()
    {
        return GameMode.Target == IfTargetIs;
    }

    protected override void SpecificAction()
    {
        var selectable = GetComponent<Selectable>();
        if (selectable != null)
        {
            selectable.transition = Selectable.Transition.ColorTint;
        }

    }
}
