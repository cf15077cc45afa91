/// <summary>
/// Hover phases of a finger: none, enter, exit, numbered zero to two.
/// </summary>
public enum FingerHoverPhase
{
    None = 0,
    Enter = 1,
    Exit = 2
}
