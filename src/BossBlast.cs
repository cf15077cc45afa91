/*
 * Boss weapon that charges a blast: Use stores the completion callback and starts Blast, which
 * triggers the opening animation and, after WarmupTime, the hit animation. DamageWall applies the
 * wall damage, screen shake and blast effect, and EndBlast returns control through the stored
 * callback.
 */
using UnityEngine;
using System.Collections;

public class BossBlast : ABossWeapon
{
    public float DamageOnHit;
    public float WarmupTime;
    public Transform Muzzle;
    public GameObject BlastPrefab;

    private SpriteRenderer _renderer;
    private System.Action _after;
    
    private void Start()
    {
        base.Start();
        _renderer = GetComponent<SpriteRenderer>();
    }

    public override void Use(System.Action after)
    {
        _after = after;
        StartCoroutine("Blast");
    }

    private IEnumerator Blast()
    {
        Animator.SetTrigger("OpenBlast");
        yield return new WaitForSeconds(WarmupTime);
        Animator.SetTrigger("Hit");
    }

    private void DamageWall()
    {
        ScreenShake.Instance.SetShake(1, 3);
        MainBase.Instance.BaseHit(DamageOnHit);
        Instantiate(BlastPrefab);
    }

    private void EndBlast()
    {
        // Calls the callback saved by Use, which lets the owning boss go on to its next stage.
        _after();
    }

    public override void Interrupt()
    {
        // Stopping the coroutines cancels a pending Hit trigger; the callback is not called.
        Animator.SetTrigger("Abort");
        StopAllCoroutines();
    }

    public float Height()
    {
        // Half the renderer's world-space height.
        return _renderer.bounds.extents.y;
    }
}
