/*
 * Spawns spider mamas only on the middle half of the line between the bounds, from 25% to 75% of
 * the way up.
 */
using UnityEngine;

public class SpiderMamaSpawner : Spawn
{

    protected override Vector3 SpawnLocation()
    {
        var diff = UpperBound.transform.position - LowerBound.transform.position;
        return LowerBound.transform.position + diff * (UnityEngine.Random.value / 2f + 0.25f);
    }

}
