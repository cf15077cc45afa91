/// <summary>
/// Modes for when a gesture resets, numbered zero through two with Default first.
/// </summary>
public enum GestureResetMode
{
    Default = 0,
    NextFrame = 1,
    EndOfTouchSequence = 2
}
