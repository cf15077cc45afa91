/*
 * Work step that, depending on How, marks an enemy as waiting to spawn (Cheat) or as spawned
 * (Uncheat); None does nothing.
 */
using UnityEngine;

public class CheatSpawners : WorkStep
{
    public enum CheatType { None, Cheat, Uncheat }

    public CheatType How;

    public override void WorkStepIn()
    {
        if (How == CheatType.Cheat)
            YAMGEnemiesSpawn.Instance.EnemyWaitingToSpawn();
        if (How == CheatType.Uncheat)
            YAMGEnemiesSpawn.Instance.EnemySpawned();
    }
}
