/*
 * Boss whose specific behaviour fires a random child weapon each time its cooldown runs out, with
 * drift and spawns between shots. Weapons report through OnWeaponFinishedFiring, not through the
 * Use callback. The behaviour ends once the timer is spent and no weapon is active, so a weapon
 * still firing keeps it going past its duration.
 */
using UnityEngine;

public class Moskitor : ABoss
{
    protected float FireCurrentCoolDown;
    protected float FiringDuration;

    /// <summary>
    /// The starting -1 means no behaviour timer is running until EnterSpecificBehaviour sets it.
    /// </summary>
    private float _remainingTime = -1;
    private ABossWeapon _weaponInUse;

    protected void Update()
    {
        base.Update();

        // Leaving the behaviour interrupts any weapon in progress, so its timers or coroutines do
        // not carry on into the charge or death.
        if (CurrentState != State.SpecificBehaviour)
        {
            if (_weaponInUse != null)
            {
                _weaponInUse.Interrupt();
                _weaponInUse = null;
            }
            return;
        }

        if (_remainingTime > 0)
        {
            _remainingTime -= Time.deltaTime;
        }

        FireCurrentCoolDown -= Time.deltaTime;

        // The cooldown keeps running down while a weapon fires, but a new weapon starts only after
        // the current one has reported back.
        if (FireCurrentCoolDown <= 0 && _weaponInUse == null)
        {
            _weaponInUse = Weapons[Random.Range(0, Weapons.Length)];
            _weaponInUse.Use(() => { });
        }

        if (_weaponInUse == null && _remainingTime <= 0)
        {
            ExitSpecificBehaviour();
        }

        AvoidVerticalOutOfScreen();
    }

    protected override void EnterSpecificBehaviour(float stateDuration)
    {
        _remainingTime = stateDuration;
        GetComponent<Rigidbody2D>().velocity = Vector2.zero;

        StartFiring();
    }

    private void StartFiring()
    {
        FireCurrentCoolDown = WeaponCoolDown;
        FiringDuration = 0;

        SpawnEnemies();
        StartCoroutine(ChangeVerticalSpeedWhileFiring());
    }

    public void OnWeaponFinishedFiring()
    {
        _weaponInUse = null;
        if (_remainingTime <= 0)
        {
            ExitSpecificBehaviour();
        }
        else
        {
            // Cooldown after a weapon is WeaponCoolDown plus 80–120% of it. Example: 2 gives 3.6
            // to 4.4 seconds; the first cooldown after StartFiring is just WeaponCoolDown.
            FireCurrentCoolDown = WeaponCoolDown + Random.Range(0.8f * WeaponCoolDown, 1.2f * WeaponCoolDown);
        }
    }

    private void AvoidVerticalOutOfScreen()
    {
        var yspeed = GetComponent<Rigidbody2D>().velocity.y;
        var leavingTop = transform.position.y >= FireTopPosition && yspeed > 0;
        var leavingBottom = transform.position.y <= FireBottomPosition && yspeed < 0;
        if (leavingTop || leavingBottom)
        {
            yspeed *= -1;
            GetComponent<Rigidbody2D>().velocity = new Vector2(0, yspeed);
        }
    }
}
