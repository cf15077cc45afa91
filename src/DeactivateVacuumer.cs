/*
 * Work step that switches the RotatingGravity singleton off when the step begins.
 */
using UnityEngine;

public class DeactivateVacuumer : WorkStep
{
    public override void WorkStepIn()
    {
        RotatingGravity.Instance.enabled = false;
    }
}
