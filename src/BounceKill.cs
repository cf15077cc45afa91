/*
 * Awards a bonus when a bullet kills something after having bounced at least once. Initialize
 * hooks the bullet's bounce and damage events. The bounce flag stays set until Reset, which runs
 * on enable and after each award.
 */
using UnityEngine;

public class BounceKill : Bonus
{
    public const string StatKey = "BOUNCEKILL";
    public override string OnBonusText
    {
        get { return StatKey; }
    }

    protected override void Initialize()
    {
        _bullet = GetComponent<Bullet>();
        if (!_bullet)
            return;

        _bullet.OnBounce += Bounced;
        _bullet.OnDamageDealt += DamageDealt;
    }

    private void Bounced()
    {
        _hasBouncedYet = true;
    }

    private void DamageDealt(TakeHits thing, float dmg)
    {
        if (!_hasBouncedYet)
            return;

        if (thing.HitPoints <= 0)
        {
            GiveBonus();
        }
    }

    protected override void Reset()
    {
        _hasBouncedYet = false;
    }

    private bool _hasBouncedYet;
    private Bullet _bullet;
}
