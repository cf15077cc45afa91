/// <summary>
/// Denotes which underlying twist implementation is being used.
/// Currently can be either standard or pivot.
/// </summary>
public enum TwistMethod
{
    /// <summary>
    /// Indicates that the standard twist implementation is being used.
    /// </summary>
    Standard,
    
    /// <summary>
    /// Indicates that the pivot twist implementation is being used.
    /// </summary>
    Pivot
};
