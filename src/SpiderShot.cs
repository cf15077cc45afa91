/*
 * Awards a bonus each time the DestroyTrigger on the same GameObject reports a critical hit. It
 * keeps no state, so Reset does nothing.
 */
using UnityEngine;

public class SpiderShot : Bonus
{
    public override string OnBonusText
    {
        get { return "SPIDERSHOT"; }
    }

    protected override void Initialize()
    {
        DestroyTrigger trigger = GetComponent<DestroyTrigger>();
        if (trigger == null)
            return;
        
        trigger.OnCriticalHit += () =>
        {
            GiveBonus();
        };
    }

    protected override void Reset()
    {
    }
}
