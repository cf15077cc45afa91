/*
 * An enemy whose travel time factor halves each time Jammer.OnJammed fires; the handler is removed
 * when the enemy is destroyed.
 */
using UnityEngine;

public class Narval : ExplodingPiecesEnemy
{
    protected void Start()
    {
        base.Start();

        Jammer.OnJammed += Jammed;
    }

    private void OnDestroy()
    {
        Jammer.OnJammed -= Jammed;
    }

    private void Jammed()
    {
        ScreenTravelTimeFactor /= 2f;
        RecomputeSpeed();
    }
}
