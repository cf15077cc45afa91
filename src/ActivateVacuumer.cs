/*
 * Work step that switches the RotatingGravity singleton on when the step begins.
 */
using UnityEngine;

public class ActivateVacuumer : WorkStep
{
    public override void WorkStepIn()
    {
        RotatingGravity.Instance.enabled = true;
    }
}
