/*
 * Moskitor laser: after a 1.2 s windup it shows the beam and applies damage in ticks. A tick hits
 * the base unless the player ship is within 1.2 units vertically of the laser, in which case the
 * ship blocks it and is briefly locked. Afterward it hides the beam, triggers the stop animation,
 * starts a new vertical drift and reports to the parent.
 */
using UnityEngine;
using System.Collections;

public class MoskitorLaser : ABossWeapon
{
    public SpriteRenderer LaserFire;
    public float DamagePerSecond;
    public float LaserDuration;
    public float DamageInterval;
	public GameObject LaserHitPrefab;

    private Moskitor _parent;

    protected void Start()
    {
        base.Start();
        _parent = GetComponentInParent<Moskitor>();

        LaserFire.gameObject.SetActive(false);
    }

    public override void Use(System.Action after)
    {
        _parent.GetComponent<Rigidbody2D>().velocity = Vector2.zero;

        StartCoroutine(FireLaser());
    }

    public override void Interrupt()
    {
        StopAllCoroutines();
        LaserFire.gameObject.SetActive(false);
    }

    private IEnumerator FireLaser()
    {
        Animator.SetTrigger("StartLaser");
        yield return new WaitForSeconds(1.2f);

        LaserFire.gameObject.SetActive(true);
        // Sorted one layer below the player ship, so the beam is drawn under it.
        LaserFire.sortingOrder = Assets.Props.Player.SpaceShip.Instance.Sprite.GetComponent<SpriteRenderer>().sortingOrder - 1;

        // The tick count is rounded up. Example: a duration of 3 with 0.5 intervals gives 6 ticks,
        // and 3.2 gives 7.
        var intervals = Mathf.Ceil(LaserDuration / DamageInterval);
        for (int i = 0; i < intervals; i++)
        {
            if (Mathf.Abs(Assets.Props.Player.SpaceShip.Instance.transform.position.y - transform.position.y) > 1.2f)
            {
                // Each tick deals DamagePerSecond × DamageInterval, so damage over time matches
                // the per-second rate.
                MainBase.Instance.BaseHit(DamagePerSecond * DamageInterval);
                Instantiate(LaserHitPrefab, new Vector3(MainBase.Instance.transform.position.x, transform.position.y, 0), Quaternion.identity);
            }
            else
            {
                // While the ship is in the beam the base takes no damage, and the hit effect
                // appears at the ship's muzzle x.
                Assets.Props.Player.SpaceShip.Instance.Lock(0.05f);
                Instantiate(LaserHitPrefab, new Vector3(Assets.Props.Player.SpaceShip.Instance.Muzzle.transform.position.x, transform.position.y, 0), Quaternion.identity);
            }
            
            yield return new WaitForSeconds(DamageInterval);
        }

        LaserFire.gameObject.SetActive(false);
        yield return new WaitForSeconds(0.2f);
        Animator.SetTrigger("StopLaser");
        _parent.StartCoroutine(_parent.ChangeVerticalSpeedWhileFiring());
        _parent.OnWeaponFinishedFiring();
    }
}
