/// <summary>
/// Units for measuring distance, with Pixels as the zero default.
/// </summary>
public enum DistanceUnit
{
    Pixels = 0,
    Inches = 1,
    Centimeters = 2
}
