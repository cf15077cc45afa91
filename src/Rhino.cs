/*
 * An enemy that switches to a faster animation and travel factor after a set number of hits,
 * unless it has been jammed first.
 */
using UnityEngine;

public class Rhino : ExplodingPiecesEnemy
{
    public int NbTouchedBeforHighSpeed;
    public float HighSpeedFactor;

    Animator _rhinoAnimator;
    private int _nbTimesTouched;
    public SpriteRenderer HeadRenderer;
    private bool _canAccelerate;


    public void Start()
    {
        _rhinoAnimator = GetComponent<Animator>();

        _canAccelerate = true;

        base.Start();
        
        var spriteRenderer = GetComponent<SpriteRenderer>();
        var order = spriteRenderer.sortingOrder;
        // Drawn one layer above the body so the head stays in front.
        HeadRenderer.sortingOrder = order + 1;

        Jammer.OnJammed += Jammed;
    }

    protected override void _doTouched()
    {
        base._doTouched();

        if(!_canAccelerate)
            return;

        // Counts calls, not damage. Because the count must match NbTouchedBeforHighSpeed times
        // MoskitoHitPoints (1) exactly, the speed-up happens only once.
        _nbTimesTouched += 1;

        if (_nbTimesTouched != NbTouchedBeforHighSpeed * TakeHits.MoskitoHitPoints)
            return;

        _rhinoAnimator.SetTrigger("TransitionTrigger");
        ScreenTravelTimeFactor *= HighSpeedFactor;
        RecomputeSpeed();

    }

    private void OnDestroy()
    {
        Jammer.OnJammed -= Jammed;
    }

    private void Jammed()
    {
        // Jamming after the speed-up does not undo it.
        _canAccelerate = false;
    }
}
