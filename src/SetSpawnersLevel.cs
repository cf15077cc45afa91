/// <summary>
/// Sets the selected level and can reload the enemy spawner. This happens either on enable or on
/// entering the work step, as AtEnable chooses, and the path not chosen returns early.
/// </summary>
public class SetSpawnersLevel : WorkStep
{
    public string LevelName;
    public bool AtEnable;
    public bool ReloadLevel;

    private void OnEnable()
    {
        if (!AtEnable)
        {
            return;
        }

        LevelSelector.SelectedLevel = LevelName;
        if (ReloadLevel)
        {
            YAMGEnemiesSpawn.Instance.ReloadLevel();
        }
    }

    public override void WorkStepIn()
    {
        if (AtEnable)
        {
            return;
        }

        LevelSelector.SelectedLevel = LevelName;
        if (ReloadLevel)
        {
            YAMGEnemiesSpawn.Instance.ReloadLevel();
        }
    }
}
