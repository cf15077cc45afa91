/*
 * Work step that activates the Target object when the step is entered.
 */
using UnityEngine;

public class ActivateObject : WorkStep
{
    public GameObject Target;

    public override void WorkStepIn()
    {
        Target.SetActive(true);
    }
}
