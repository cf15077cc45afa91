/*
 * Moskitor weapon that stops the boss and triggers the firing animation after 0.5 s. Two seconds
 * later it starts a new vertical drift and reports to the parent. CreateAtomicBullet spawns a
 * left-facing bullet at BulletStart.
 */
using UnityEngine;

public class MoskitorAtomicNode : ABossWeapon
{
    public GameObject BulletPrefab;
    public Transform Muzzle;
    public Transform BulletStart;

    private Moskitor _parent;

    protected void Start()
    {
        base.Start();
        _parent = GetComponentInParent<Moskitor>();
    }

    public override void Use(System.Action after)
    {
        _parent.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        Invoke("FireAtomicNode", 0.5f);
    }

    public override void Interrupt()
    {
        // Cancels both pending steps, so an interrupted shot never reports back.
        CancelInvoke();
    }

    private void FireAtomicNode()
    {
        Animator.SetTrigger("FireAtomicNode");
        Invoke("Fired", 2);
    }

    private void CreateAtomicBullet()
    {
        var bullet = Instantiate(BulletPrefab);
        bullet.transform.localScale = new Vector3(-1, 1, 1);
        bullet.transform.position = BulletStart.position;
    }

    private void Fired()
    {
        _parent.StartCoroutine(_parent.ChangeVerticalSpeedWhileFiring());
        _parent.OnWeaponFinishedFiring();
    }
}
