/// <summary>
/// On entering the step, adds HowMuch metal to the story and saves it.
/// </summary>
public class GiveMetal : WorkStep
{
    public int HowMuch;

    public override void WorkStepIn()
    {
        Story.Instance.MetalAvailable += HowMuch;
        Story.Instance.Save();
    }
}
