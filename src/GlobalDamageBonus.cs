/*
 * Awards a bonus when the damage and kills dealt to all enemies within one frame fall inside a
 * window. The static enemy-touched event adds to the per-frame totals, and Update checks them and
 * then clears them.
 */
using UnityEngine;
using UnityEngine.UI;

public class GlobalDamageBonus : Bonus
{
    public string BonusText;

    public int HigherBonusDamage;

    public int HigherBonusKills;

    public int DamageRequired;

    public int KillsRequiered;

    private float _damageInFrame;

    private float _killsInFrame;
    public override string OnBonusText
    {
        get { return BonusText; }
    }

    protected override void Initialize()
    {
        TakeHits.OnAnyEnemyTouched += DamageDealt;
    }

    protected void Update()
    {
        // Both minimums must be met, and at least one total must stay under its ceiling. With
        // DamageRequired 10, HigherBonusDamage 50, KillsRequiered 2 and HigherBonusKills 3, a
        // frame with 60 damage and 3 kills pays, because the kills are within 3.
        if (_damageInFrame >= DamageRequired && _killsInFrame >= KillsRequiered &&
            (_damageInFrame <= HigherBonusDamage || _killsInFrame <= HigherBonusKills))
            GiveBonus();

        if (_damageInFrame > 0 || _killsInFrame > 0)
            Reset();
    }

    // appelé depuis TakeHit
    public void DamageDealt(float dmg, bool killed)
    {
        _damageInFrame += dmg;
        _killsInFrame += killed ? 1 : 0;
    }

    protected override void Reset()
    {
        _damageInFrame = 0;
        _killsInFrame = 0;
    }

    private void OnDestroy()
    {
        TakeHits.OnAnyEnemyTouched -= DamageDealt;
    }
}
