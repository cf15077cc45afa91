/// <summary>
/// Awards a bonus once the damage summed from weapon events reaches DamageFactorRequired times
/// MoskitoHitPoints. A factor of 3 needs three times those hit points. After paying, further damage
/// is ignored for half a second, until Invoke calls Unlock.
/// </summary>
public class SuperFrag : ADamageBasedBonus
{
    public float DamageFactorRequired;

    private float _damageDealt;

    private bool _lock;

    public override string OnBonusText
    {
        get { return "SUPERFRAG"; }
    }

    protected override void DamageDealt(TakeHits thing, float dmg)
    {
        if (_lock)
            return;

        _damageDealt += dmg;
        if (_damageDealt >= DamageFactorRequired*TakeHits.MoskitoHitPoints)
        {
            GiveBonus();
            _lock = true;
            Invoke("Unlock", 0.5f);
        }
    }

    protected override void Reset()
    {
        _damageDealt = 0;
    }

    private void Unlock()
    {
        _lock = false;
    }
}
