/// <summary>
/// GreenCellSpawner's base: a Spawn that adds nothing of its own.
/// </summary>
public class ConstrainedSpawner : Spawn
{
}
