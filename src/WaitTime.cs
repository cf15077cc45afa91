/*
 * After TimeToWait seconds it can send StepInVerified, counted from Start, and StepOutVerified,
 * counted from the step's In hook.
 */
using UnityEngine;

public class WaitTime : WorkStep
{
    public float TimeToWait;
    public bool SendStepInVerified;
    public bool SendStepOutVerified;

    void Start ()
    {
        if (SendStepInVerified)
            Invoke("SendStepIn", TimeToWait);
    }

    public override void WorkStepIn()
    {
        // The timer starts when the owning TutorialStep calls this during its StepIn.
        if (SendStepOutVerified)
            Invoke("SendStepOut", TimeToWait);
    }

    private void SendStepIn()
    {
        SendMessage("StepInVerified", SendMessageOptions.DontRequireReceiver);
    }

    private void SendStepOut()
    {
        SendMessage("StepOutVerified", SendMessageOptions.DontRequireReceiver);
    }
}
