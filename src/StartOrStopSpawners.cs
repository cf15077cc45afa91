/*
 * Work step that asks the enemy spawner to resume when StartSpawns is set, otherwise to stop.
 */
using UnityEngine;

public class StartOrStopSpawners : WorkStep {
    
    public bool StartSpawns;

    public override void WorkStepIn()
    {
        if (StartSpawns)
            YAMGEnemiesSpawn.Instance.RequestSpawnResume();
        else
            YAMGEnemiesSpawn.Instance.RequestSpawnStop();
    }
}
