/*
 * Runs a boss that cycles Fire, Protect and a special weapon until its behaviour timer is spent.
 * Each stage is a coroutine that ends in an Exit method; if time is left that method starts the
 * next stage, and if not it stops the boss and hands back to ABoss.ExitSpecificBehaviour. Update
 * bounces vertical movement inside the band and counts the timer down. Outside SpecificBehaviour,
 * Update interrupts any weapon and stops every stage coroutine each frame.
 */
using UnityEngine;
using System.Collections;

public class BigShell : ABoss
{
    public Transform Muzzle;
    public GameObject BulletPrefab;
    public float TimeBetweenTwoShots;
    public float TimeWhileProtected;
    public GameObject Shield;
    public int Shots;

    /// <summary>
    /// Counts down only in Update and only during SpecificBehaviour; stages check it only when they
    /// finish, so a stage in progress always runs to its end.
    /// </summary>
    private float _timeLeftInSpecificBehaviourState;

    protected ABossWeapon _weaponInUse;
    
    protected override void EnterSpecificBehaviour(float stateDuration)
    {
        // The boss stops first, so each cycle starts from rest at the firing line.
        GetComponent<Rigidbody2D>().velocity = Vector2.zero;

        _timeLeftInSpecificBehaviourState = stateDuration;
        StartMyCoroutine(EnterFire());
    }

    protected override void Update()
    {
        var yspeed = GetComponent<Rigidbody2D>().velocity.y;
        // Reversing only when the boss is past a limit and still moving outward keeps it from
        // flipping every frame while it is over the edge.
        var leavingTop = transform.position.y >= FireTopPosition && yspeed > 0;
        var leavingBottom = transform.position.y <= FireBottomPosition && yspeed < 0;
        if (leavingTop || leavingBottom)
        {
            yspeed *= -1;
            GetComponent<Rigidbody2D>().velocity = new Vector2(0, yspeed);
        }

        if (CurrentState != State.SpecificBehaviour)
        {
            if (_weaponInUse != null)
            {
                _weaponInUse.Interrupt();
                _weaponInUse = null;
            }
            StopMyCoroutines();
            // base.Update still has to run here, because it handles arrival and the wall charge.
            base.Update();
            return;
        }
        
        if (_timeLeftInSpecificBehaviourState <= 0)
        {
            base.Update();
            return;
        }

        _timeLeftInSpecificBehaviourState -= Time.deltaTime;
    }
    
    protected IEnumerator EnterUseSA()
    {
        Animator.SetBool("FireState", true);
        // When OnGroundOnly is set, the boss first moves so the weapon's bottom edge lands on the
        // screen bottom. Example: bottom -5, Height -0.5 and weapon y -2 give target -4.5 and
        // offset -2.5, so a boss at 0 moves to -2.5.
        _weaponInUse = Weapons[Random.Range(0, Weapons.Length)];
        if(_weaponInUse.OnGroundOnly)
        {
            float bottom = Camera.main.ViewportToWorldPoint(new Vector3(1,0,1)).y;
            float weaponTargetPos = bottom - _weaponInUse.Height();

            float yDist = weaponTargetPos - _weaponInUse.transform.position.y;

            float yTarget = transform.position.y + yDist;

            Vector3 target = new Vector3(transform.position.x, yTarget, transform.position.z);

            GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            while (transform.position.y != yTarget)
            {
                // MoveTowards lands exactly on the target, which ends this exact-equality loop;
                // the speed is three times the base vertical speed.
                transform.position = Vector3.MoveTowards(transform.position, target, 3 * _verticalSpeed * Time.deltaTime);
                yield return null;
            }
        }
        
        // The weapon calls this back when it is done. The callback reads _weaponInUse before
        // clearing it and then moves to the next stage.
        _weaponInUse.Use(() =>
        {
            if (_weaponInUse.OnGroundOnly)
            {
                StartMyCoroutine(ChangeVerticalSpeedWhileFiring());
            }
            _weaponInUse = null;
            Animator.SetBool("FireState", false);
            ExitUseSA();
        });

        yield return null;
    }

    protected void ExitUseSA()
    {
        if (_timeLeftInSpecificBehaviourState <= 0)
        {
            LeaveSpecificBehaviour();
        }
        else
        {
            StartMyCoroutine(EnterFire());
        }
    }

    private IEnumerator EnterFire()
    {
        Animator.SetBool("FireState", true);
        yield return new WaitForSeconds(TimeBetweenTwoShots);
        // Each shot is followed by 0.2 s and a new vertical drift, then TimeBetweenTwoShots.
        // Example: 3 shots with 1 s spacing take about 1 + 3 × 1.2 = 4.6 s; 0 shots leave only the
        // first wait.
        for (var i = 0; i < Shots; i++)
        {
            Shoot();
            yield return new WaitForSeconds(0.2f);
            StartMyCoroutine(ChangeVerticalSpeedWhileFiring());
            yield return new WaitForSeconds(TimeBetweenTwoShots);
        }

        Animator.SetBool("FireState", false);
        ExitFire();
    }

    private void ExitFire()
    {
        if (_timeLeftInSpecificBehaviourState <= 0)
        {
            LeaveSpecificBehaviour();
        }
        else
        {
            StartMyCoroutine(EnterProtect());
        }
    }

    /// <summary>
    /// Spawns the configured enemies and shows the shield for TimeWhileProtected while the boss
    /// drifts.
    /// </summary>
    private IEnumerator EnterProtect()
    {
        SpawnEnemies();

        StartMyCoroutine(ChangeVerticalSpeedWhileFiring());
        
        Shield.SetActive(true);
        Animator.SetBool("ProtectedState", true);
        yield return new WaitForSeconds(TimeWhileProtected);
        Animator.SetBool("ProtectedState", false);
        Shield.SetActive(false);
        ExitProtect();
    }

    private void ExitProtect()
    {
        if (_timeLeftInSpecificBehaviourState <= 0)
        {
            LeaveSpecificBehaviour();
        }
        else
        {
            StartMyCoroutine(EnterUseSA());
        }
    }

    private void LeaveSpecificBehaviour()
    {
        GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        ExitSpecificBehaviour();
    }
    
    private void Shoot()
    {
        Animator.SetTrigger("Fire");
        var bullet = Instantiate(BulletPrefab);
        // A negative x scale turns the bullet to face left, toward the wall.
        bullet.transform.localScale = new Vector3(-1, 1, 1);
        bullet.transform.position = Muzzle.position;
    }
}
