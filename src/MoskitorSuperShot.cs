/*
 * Moskitor weapon that stops the boss, fires one left-facing bullet from Muzzle 0.2 s later with
 * its animation, then after another 0.2 s starts a new vertical drift and reports to the parent.
 */
using UnityEngine;

public class MoskitorSuperShot : ABossWeapon
{
    private Moskitor _parent;
    public GameObject BulletPrefab;
    public Transform Muzzle;

    protected void Start()
    {
        base.Start();
        _parent = GetComponentInParent<Moskitor>();
    }

    public override void Use(System.Action after)
    {
        _parent.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        Invoke("FireSuperShot", 0.2f);
    }

    public override void Interrupt()
    {
        // Cancels the pending shot or report, so an interrupted use reports nothing.
        CancelInvoke();
    }

    private void FireSuperShot()
    {
        var bullet = Instantiate(BulletPrefab);
        bullet.transform.localScale = new Vector3(-1, 1, 1);
        bullet.transform.position = Muzzle.position;
        Animator.SetTrigger("FireSuperShot");
        Invoke("Fired", 0.2f);
    }

    private void Fired()
    {
        _parent.StartCoroutine(_parent.ChangeVerticalSpeedWhileFiring());
        _parent.OnWeaponFinishedFiring();
    }
}
