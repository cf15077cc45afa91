/*
 * Moskitor weapon that stops the boss and plays the tesla animation. At 0.5 s it spawns an
 * electric effect on the player ship, deals 5 damage to the base and locks the ship for
 * EffectDuration. At 1 s it ends and reports to the parent.
 */
using UnityEngine;

public class MoskitorTesla : ABossWeapon
{
    public GameObject ElecEffect;
    public float EffectDuration;

    private Moskitor _parent;

    protected void Start()
    {
        base.Start();
        _parent = GetComponentInParent<Moskitor>();
    }

    public override void Use(System.Action after)
    {
        _parent.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        Animator.SetTrigger("FireTesla");
        Invoke("FireTesla", 0.5f);
        Invoke("StopTesla", 1);
    }

    public override void Interrupt()
    {
        // Interrupting goes through the normal stop, so the parent is told the weapon finished; a
        // strike not yet fired is cancelled.
        StopTesla();
    }

    private void FireTesla()
    {
        var effect = Instantiate(ElecEffect);
        effect.transform.position = Assets.Props.Player.SpaceShip.Instance.transform.position;

        MainBase.Instance.BaseHit(5);
        Assets.Props.Player.SpaceShip.Instance.Lock(EffectDuration);

        // The effect is removed after the same time the ship stays locked.
        Destroy(effect, EffectDuration);
    }

    private void StopTesla()
    {
        CancelInvoke();
        _parent.StartCoroutine(_parent.ChangeVerticalSpeedWhileFiring());
        _parent.OnWeaponFinishedFiring();
    }
}
