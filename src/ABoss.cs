/*
 * Drives a large boss that enters from the right, stops at a firing line near the right screen
 * edge, runs a subclass-defined behaviour, then either charges the wall or repeats that behaviour.
 * Start measures the sprite and camera to set the firing line, a vertical band and a base vertical
 * speed. Update moves the State machine from Arriving to SpecificBehaviour; subclasses call
 * ExitSpecificBehaviour to go on to AttackingWall or loop again. On death the state becomes Broken
 * and a coroutine brakes the boss to a stop. Hits and death also update the boss gauge.
 */
using UnityEngine;
using System.Collections;

public abstract class ABoss : BigEnemy
{
    /// <summary>
    /// SpecificBehaviour is the subclass phase started through EnterSpecificBehaviour; Broken is
    /// set by _doDie.
    /// </summary>
    public enum State
    {
        None,
        Arriving,
        SpecificBehaviour,
        AttackingWall,
        Broken,
    }

    public State CurrentBehaviour
    {
        get { return CurrentState; }
    }

    public Animator Animator;
    public float VerticalSpeedFactor;
    public float AttackSpeedFactor;
    public bool CanAttack;
    public float SpecificBehaviourDuration;
    public float WeaponCoolDown;

    public string[] EnemiesToSpawn;

    /// <summary>
    /// FireXPosition is the x at which arrival ends, and the behaviour ends once the boss is back
    /// there. FireTopPosition and FireBottomPosition bound its vertical movement, in world units.
    /// </summary>
    protected float FireXPosition;
    protected float FireTopPosition;
    protected float FireBottomPosition;
    /// <summary>
    /// Base vertical speed in world units per second, set once in Start and used as the scale for
    /// random vertical drift.
    /// </summary>
    protected float _verticalSpeed;
    protected State CurrentState = State.Arriving;
    protected ABossWeapon[] Weapons;

    /// <summary>
    /// X coordinate the wall charge aims at. Null means no target is chosen yet, and AttackingWall
    /// picks one on its next call.
    /// </summary>
    private float? _targetX;

    protected abstract void EnterSpecificBehaviour(float stateDuration);

    protected override void Start()
    {
        base.Start();

        // Weapons are found once here; subclasses pick from this array at random, so a boss with
        // no ABossWeapon children has an empty array.
        Weapons = GetComponentsInChildren<ABossWeapon>();
        var sprite = GetComponent<SpriteRenderer>().sprite;
        var xsize = sprite.bounds.size.x;
        var ysize = sprite.bounds.size.y;
        var w = Camera.main.ViewportToWorldPoint(new Vector3(1, .5f, 1)).x;
        var h = Camera.main.ViewportToWorldPoint(new Vector3(1, 1, 1)).y;
        var l = Camera.main.ViewportToWorldPoint(new Vector3(1, 0, 1)).y;
        // Takes off half the sprite width from the right screen edge, so at the firing line the
        // whole sprite is on screen.
        FireXPosition = w - xsize / 2;
        FireTopPosition = h - ysize / 2 - 0.25f;
        // Sprite height does not enter the bottom limit; it sits a fixed 3 units above the bottom
        // screen edge.
        FireBottomPosition = l + 3f;

        var distance = Camera.main.orthographicSize * 2;
        // Screen height divided by a travel time. Example: factor 1, orthographic size 5 (height
        // 10) and travel time 5 give 1 * 10 / 5 = 2 units per second.
        _verticalSpeed = VerticalSpeedFactor * distance / Enemy.OriginalMoskitoTravelTime;
        // The collider stays off while the boss flies in, so it cannot be hit before Update
        // enables it at the firing line.
        GetComponent<Collider2D>().enabled = false;

        BossGaugeUpdater.Show();
        BossGaugeUpdater.InitFull(HitPoints);

        AudioController.Stop("Game", 3);
        AudioController.Play("Boss", 1, 3, 0);
    }

    protected override void _doTouched()
    {
        base._doTouched();
        BossGaugeUpdater.SetValue(HitPoints);
    }

    protected override void _doDie()
    {
        // BigEnemy._doDie sets AlreadyDead here, so the ExitSpecificBehaviour call below goes to
        // Broken instead of starting the behaviour again.
        base._doDie();

        Animator.SetTrigger("Killed");
        if (CurrentState == State.SpecificBehaviour)
        {
            ExitSpecificBehaviour();
        }

        // Set after ExitSpecificBehaviour, because that call may have set AttackingWall or
        // SpecificBehaviour.
        CurrentState = State.Broken;
        StartCoroutine("SlowDownWhenBroken");

        YAMGEnemiesSpawn.Instance.CancelAndKillSpawns();
    }

    /// <summary>
    /// Progressively bring speed to zero
    /// Prevent the boss to get out of screen!
    /// </summary>
    protected IEnumerator SlowDownWhenBroken()
    {
        var initV = GetComponent<Rigidbody2D>().velocity;
        var endV = Vector2.zero;
        var t = 0.0f;

        // Stops when the body's velocity is exactly zero, whether the lerp reached t = 1 or the
        // band check zeroed it.
        while ((GetComponent<Rigidbody2D>().velocity.x != 0)
            || GetComponent<Rigidbody2D>().velocity.y != 0)
        {
            // t rises by half the frame time, so the lerp reaches zero velocity after about 2
            // seconds; Vector2.Lerp clamps t at 1.
            t += Time.deltaTime / 2.0f;
            var newVelocity = Vector2.Lerp(initV, endV, t);
            // Once outside the vertical band the boss stops at once, so it does not drift further
            // off screen.
            if (transform.position.y > FireTopPosition 
                || transform.position.y < FireBottomPosition)
            {
                newVelocity = Vector2.zero;
            }

            GetComponent<Rigidbody2D>().velocity = newVelocity;

            yield return null;
        }
    }

    protected virtual void Update()
    {
        // Draws the firing line in the editor Scene view only.
        Debug.DrawLine(new Vector3(FireXPosition, -100, 2), new Vector3(FireXPosition, 100, 2));
        switch (CurrentState)
        {
            case State.Arriving:
                // Arrival ends when the boss crosses FireXPosition moving left. Only here is the
                // collider turned back on.
                if (transform.position.x <= FireXPosition)
                {
                    GetComponent<Collider2D>().enabled = true;
                    // The state is set before EnterSpecificBehaviour, because
                    // ChangeVerticalSpeedWhileFiring does nothing unless the state is already
                    // SpecificBehaviour.
                    CurrentState = State.SpecificBehaviour;
                    ScreenTravelTimeFactor = 0;
                    EnterSpecificBehaviour(SpecificBehaviourDuration);
                }
                break;

            case State.AttackingWall:
                AttackingWall();
                break;
        }
    }

    /// <summary>
    /// Called when a behaviour cycle ends. With CanAttack the boss stops and switches to the wall
    /// charge; if not, a dead boss becomes Broken and a live one starts another cycle of the same
    /// length.
    /// </summary>
    protected void ExitSpecificBehaviour()
    {
        if (CanAttack)
        {
            GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            CurrentState = State.AttackingWall;
            Animator.SetBool("Attacking", true);
        }
        else
        {
            if (AlreadyDead)
            {
                CurrentState = State.Broken;
            }
            else
            {
                CurrentState = State.SpecificBehaviour;
                EnterSpecificBehaviour(SpecificBehaviourDuration);
            }
        }
    }

    public IEnumerator ChangeVerticalSpeedWhileFiring()
    {
        // Runs only during SpecificBehaviour, so a weapon that finishes after death or during a
        // charge does not start vertical drift.
        if(CurrentState != State.SpecificBehaviour)
        {
            yield break;
        }

        var verticalSpeed = _verticalSpeed;

        // Adds 60–140% of the base speed, so the result is 1.6× to 2.4× base, with a random sign.
        // Example: base 2 gives 3.2 to 4.8, up or down.
        verticalSpeed += Random.Range(_verticalSpeed * 0.6f, _verticalSpeed * 1.4f);
        verticalSpeed *= Random.value < 0.5f ? 1 : -1;
        GetComponent<Rigidbody2D>().velocity = new Vector2(0, verticalSpeed);

        yield return null;
    }

    private void AttackingWall()
    {
        if (!_targetX.HasValue)
        {
            // Aims at TheSecondWall when one exists, otherwise at MainBase.
            _targetX = TheSecondWall.Instance != null ? TheSecondWall.Instance.transform.position.x : MainBase.Instance.transform.position.x;    
        }

        // Once the boss reaches the target x it turns back to the right, and the target is cleared
        // for the next charge.
        if (_targetX != null
            && (gameObject.transform.position.x <= _targetX))
        {
            SetAttackSpeed(false);
            _targetX = null;
        }
        else
        {
            // The charge ends only when the boss is back past the firing line and still moving
            // right, which hands control back to the specific behaviour.
            if (gameObject.transform.position.x >= FireXPosition)
            {
                if (GetComponent<Rigidbody2D>().velocity.x > 0)
                {
                    Animator.SetBool("Attacking", false);
                    EnterSpecificBehaviour(SpecificBehaviourDuration);
                    CurrentState = State.SpecificBehaviour;
                }
            }
        }
    }

    private void Attack()
    {
        SetAttackSpeed(true);
    }

    protected void SetAttackSpeed(bool attacking)
    {
        // This is the full screen width in world units. Example: orthographic size 5 and aspect
        // 1.6 give 16; with factor 1 and travel time 8 the speed is 2 units per second.
        var xsize = Camera.main.orthographicSize * Camera.main.aspect * 2;
        var xspeed = AttackSpeedFactor * xsize / Enemy.MoskitoTravelTime;
        
        if (attacking == true)
        {
            // A negative x moves the boss left toward the wall; false gives the same speed to the
            // right, for the retreat.
            xspeed *= -1;
        }

        GetComponent<Rigidbody2D>().velocity = new Vector2(xspeed, 0);
    }

    public override void RecomputeSpeed()
    {
        // During a charge the normal speed recompute is replaced by the retreat speed.
        if (CurrentState != State.AttackingWall)
        {
            base.RecomputeSpeed();
        }
        else
        {
            SetAttackSpeed(false);
        }
    }

    protected void SpawnEnemies()
    {
        // The third argument grows by SpecificBehaviourDuration / count for each name. Example:
        // duration 10 and four names give 0, 2.5, 5 and 7.5. An empty array spawns nothing and
        // never divides.
        var index = 0F;
        foreach (var e in EnemiesToSpawn)
        {
            YAMGEnemiesSpawn.Instance.SpawnEnemies(e, 1, index, SpecificBehaviourDuration / 2);
            index += SpecificBehaviourDuration / EnemiesToSpawn.Length;
        }
    }
}
