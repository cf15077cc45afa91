/// <summary>
/// Motion phases of a finger, numbered zero through three with None first.
/// </summary>
public enum FingerMotionPhase
{
    None = 0,
    Started = 1,
    Updated = 2,
    Ended = 3
}
