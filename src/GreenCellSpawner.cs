/*
 * Spawns green cells and places the two children of a cell that splits. Start converts the bound
 * heights to viewport y once. Each spawned cell gets SpawnChildren as its callback, and children
 * are spawned through the same override, so they can split too.
 */
using Assets.Props.Enemies.GreenCell;
using UnityEngine;

// ReSharper disable once InconsistentNaming
public class GreenCellSpawner : ConstrainedSpawner
{
    private float _viewportUpperSpawnBound;
    private float _viewportLowerSpawnBound;

    protected void Start()
    {
        base.Start();

        _viewportUpperSpawnBound = Camera.main.WorldToViewportPoint(UpperBound.transform.position).y;
        _viewportLowerSpawnBound = Camera.main.WorldToViewportPoint(LowerBound.transform.position).y;
    }

    protected override GameObject SpawnOne(int index, Vector3? position)
    {
        var spawned = base.SpawnOne(index, position);
        var cell = spawned.GetComponent<Assets.Props.Enemies.GreenCell.GreenCell>();
        cell.SpawnGreenCellChildren = SpawnChildren;

        return spawned;
    }

    private void SpawnChildren(Vector2 parentViewportPosition, float positionZ, int level)
    {
        // The children are offset by a third of the parent's distance to the nearer bound. For
        // example, parent y 0.5 with bounds 0.1 and 0.9 gives 0.133, so the children sit at y
        // 0.633 and 0.367, both 0.133 to the left.
        var distanceUp = parentViewportPosition.y - _viewportLowerSpawnBound;
        var distanceDown = _viewportUpperSpawnBound - parentViewportPosition.y;
        var distance = Mathf.Min(distanceUp, distanceDown)/3;

        var child1Pos = new Vector2(parentViewportPosition.x - distance, parentViewportPosition.y + distance);

        var worldChild1Pos = Camera.main.ViewportToWorldPoint(child1Pos);
        // The Vector2 converts with z 0, so the parent's z is written back.
        worldChild1Pos.z = positionZ;
        SpawnOne(level, worldChild1Pos);

        // Children are active at once, unlike enemies released by SpawnOneDelayed, so they are
        // reported as spawned here.
        YAMGEnemiesSpawn.Instance.EnemySpawned();
        Stats.Instance.AddGreenCellDuplication();

        var child2Pos = new Vector2(parentViewportPosition.x - distance, parentViewportPosition.y - distance);

        var worldChild2Pos = Camera.main.ViewportToWorldPoint(child2Pos);
        worldChild2Pos.z = positionZ;
        SpawnOne(level, worldChild2Pos);

        YAMGEnemiesSpawn.Instance.EnemySpawned();
        Stats.Instance.AddGreenCellDuplication();
    }
}
