/*
 * An enemy that sets off its TriggerExplosion, if it has one, when it dies, and moves its damage
 * animation on a stage as its hit points fall.
 */
using UnityEngine;

public class LittleGirl : ExplodingPiecesEnemy
{
    Animator _animator;
    TriggerExplosion _explosion;

    protected override void Start()
    {
        base.Start();
        _animator = GetComponent<Animator>();
        _explosion = GetComponent<TriggerExplosion>();
    }

    protected override void _doDie()
    {
        base._doDie();

        if (_explosion)
            _explosion.Boom();
    }

    protected override void _doTouched()
    {
        base._doTouched();

        var hp = (int)(HitPointsFactor*TakeHits.MoskitoHitPoints);
        // Float over int gives the fraction of hit points left: with HitPointsFactor 9, 5 left
        // gives 0.56 (Stage1) and 2 left gives 0.22 (Stage2).
        var ratio = HitPoints/hp;

        if (_animator == null)
            return;

        if (ratio < 1f / 3)
            _animator.SetTrigger("Stage2");

        else if (ratio < 2f / 3)
            _animator.SetTrigger("Stage1");
    }
}
