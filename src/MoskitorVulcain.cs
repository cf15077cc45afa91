/*
 * Moskitor rapid-fire weapon: it slows the boss to FractionOfPreviousSpeed of its velocity and
 * fires left-facing bullets on a repeating timer. After Duration it restores the saved velocity
 * and reports to the parent.
 */
using UnityEngine;

public class MoskitorVulcain : ABossWeapon
{
    public GameObject BulletPrefab;
    public Transform Muzzle;

    public float BulletsPerSecond;
    public float Duration;
    public float FractionOfPreviousSpeed;

    private Moskitor _parent;
    private Vector2 _previousSpeed;

    protected void Start()
    {
        base.Start();
        _parent = GetComponentInParent<Moskitor>();
    }

    public override void Use(System.Action after)
    {
        _previousSpeed = _parent.GetComponent<Rigidbody2D>().velocity;
        _parent.GetComponent<Rigidbody2D>().velocity = _previousSpeed * FractionOfPreviousSpeed;

        Animator.SetTrigger("FireVulcain");
        // First bullet at 0.4 s, then one every 1 / BulletsPerSecond seconds. Example: 5 per
        // second gives one every 0.2 s until StopVulcain cancels the repeat.
        InvokeRepeating("FireVulcain", 0.4f, 1.0f / BulletsPerSecond);
        Invoke("StopVulcain", Duration);
    }

    public override void Interrupt()
    {
        // Goes through the normal stop, so an interrupt also restores the velocity and reports
        // completion.
        StopVulcain();
    }

    private void FireVulcain()
    {
        var bullet = Instantiate(BulletPrefab);
        bullet.transform.localScale = new Vector3(-1, 1, 1);
        bullet.transform.position = Muzzle.position;
    }

    private void StopVulcain()
    {
        CancelInvoke();
        Animator.SetTrigger("StopVulcain");
        // The velocity saved in Use is put back instead of starting a new vertical drift.
        _parent.GetComponent<Rigidbody2D>().velocity = _previousSpeed;
        _parent.OnWeaponFinishedFiring();
    }
}
