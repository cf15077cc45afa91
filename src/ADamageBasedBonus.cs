/// <summary>
/// classe au bonus basé sur les dommages infligés
/// </summary>
public abstract class ADamageBasedBonus : Bonus
{
    /// <summary>
    /// Called by each weapon component on the same GameObject whenever it deals damage, with the
    /// object hit and the amount.
    /// </summary>
    protected abstract void DamageDealt(TakeHits thing, float dmg);

    protected void Start()
    {
        base.Start();
    }
    
    /// <summary>
    /// Subscribes DamageDealt to every weapon component found on this GameObject, so a GameObject
    /// carrying several of them receives events from each.
    /// </summary>
    protected override void Initialize()
    {
        TryUsingABullet();
        TryUsingAnExplosion();
        TryUsingALaser();
        TryUsingATeslaGun();
    }

    private void TryUsingABullet()
    {
        Bullet bullet = GetComponent<Bullet>();
        if (!bullet)
            return;

        bullet.OnDamageDealt += DamageDealt;
    }

    private void TryUsingAnExplosion()
    {
        TriggerExplosion explosion = GetComponent<TriggerExplosion>();
        if (!explosion)
            return;

        explosion.OnDamageDealt += DamageDealt;
    }

    private void TryUsingALaser()
    {
        Laser laser = GetComponent<Laser>();
        if (!laser)
            return;
        laser.OnDamageDealt += DamageDealt;
        // For a laser, Reset also runs each time its damage frame ends, so any counts restart
        // after every frame instead of building up across the beam.
        laser.OnDamageFrameEnded += Reset;
    }

    private void TryUsingATeslaGun()
    {
        TeslaGun teslagun = GetComponent<TeslaGun>();
        if (!teslagun)
            return;
        teslagun.OnDamageDealt += DamageDealt;
    }

    /// <summary>
    /// Detaches the same handlers that Initialize attached, so the weapons stop calling into a
    /// destroyed bonus.
    /// </summary>
    protected void OnDestroy()
    {
        Bullet bullet = GetComponent<Bullet>();
        if (bullet != null)
            bullet.OnDamageDealt -= DamageDealt;
        
        TriggerExplosion explosion = GetComponent<TriggerExplosion>();
        if (explosion != null)
            explosion.OnDamageDealt -= DamageDealt;
            
        Laser laser = GetComponent<Laser>();
        if (laser != null)
        {
            laser.OnDamageDealt -= DamageDealt;
            laser.OnDamageFrameEnded -= Reset;
        }
        
        TeslaGun teslagun = GetComponent<TeslaGun>();
        if (teslagun != null)
            teslagun.OnDamageDealt -= DamageDealt;
    }
}
