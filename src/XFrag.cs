/*
 * Awards a multi-kill bonus when KillsRequired kills are counted from weapon events, ignoring boss
 * bullets. Counts of 2 and 3 have their own labels, and other counts share a generic one. It pays
 * at most once per enable, because only OnEnable clears the flag.
 */
using System;
using UnityEngine.UI;

[Serializable]
public class XFrag : ADamageBasedBonus
{
    private bool _alreadyHappend;

    public int KillsRequired;

    private int _killsDone;

    public override string OnBonusText
    {
        get 
        { 
            return KillsRequired == 2? "DOUBLE FRAG" : KillsRequired == 3? "TRIPLE FRAG" : "MULTIFRAG"; 
        }
    }

    protected override void DamageDealt(TakeHits thing, float dmg)
    {
        Enemy enemy = thing as Enemy;
        if (enemy != null && enemy.Type == Enemy.EnemiesTypes.BossBullet)
            return;
        // A kill is counted when the damage leaves HitPoints at zero or below.
        if (thing.HitPoints <= 0 && !_alreadyHappend)
        {
            _killsDone++;
            if (_killsDone >= KillsRequired)
            {
                _alreadyHappend = true;
                GiveBonus();
            }
        }
    }

    protected override void Reset()
    {
        _killsDone = 0;
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        _alreadyHappend = false;
    }
}
