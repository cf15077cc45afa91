/*
 * Tracks an object's hit points in units of MoskitoHitPoints. Touched applies the damage, runs the
 * _doTouched hook, raises the static and per-object hit events, calls _doDie on a kill and pushes
 * the object right.
 */
using System;
using UnityEngine;

public class TakeHits : MonoBehaviour
{
    // ReSharper disable once InconsistentNaming
    public static readonly int MoskitoHitPoints = 1;

    public delegate void TouchedEvent(float damage, bool wasKilled);

    public static event TouchedEvent OnAnyEnemyTouched;

    public event TouchedEvent OnTouched;

    public float HitPointsFactor;

    public bool BounceBullets;

    public float HitPoints;

    protected virtual void Start()
    {
        HitPoints = MaxHitPoints();
    }

    protected float MaxHitPoints()
    {
        return HitPointsFactor * MoskitoHitPoints;
    }

    public float Touched(float damage)
    {
        // Only negative hit points stop a hit; an object at exactly 0 is still touched.
        if (HitPoints < 0)
            return 0;

        // Damage is capped at what is left: 3 hit points and 5 damage give 3 applied, HitPoints -2
        // and a kill.
        var appliedDamage = HitPoints - damage > 0 ? damage : HitPoints;

        HitPoints -= damage;

        _doTouched();

        var wasKilled = HitPoints <= 0;

        // Objects that bounce bullets do not report to OnAnyEnemyTouched.
        if (OnAnyEnemyTouched != null && !BounceBullets)
            OnAnyEnemyTouched(appliedDamage, wasKilled);

        if (OnTouched != null)
            OnTouched(appliedDamage, wasKilled);

        if (wasKilled)
        {
            _doDie();
        }

        // Unity's Destroy waits until the end of the frame, so the push still applies after a
        // kill.
        Kickback(appliedDamage);

        return appliedDamage;
    }

    public void Kickback(float strength)
    {
        // Objects with more hit points move less: factor 5 and 1 damage give a push of 0.04 units.
        var pushback = strength / HitPointsFactor / 5;
        transform.position += new Vector3(pushback, 0, 0);
    }

    protected virtual void _doDie()
    {
        UnityEngine.Object.Destroy(gameObject);
    }

    protected virtual void _doTouched()
    {
        AudioController.Play("shield");
    }


}
