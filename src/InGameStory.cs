/// <summary>
/// The game scene's story: reads the story at Start, with no narration yet. When the waves are
/// over, the level keeps its best medal, its narration is set (Navigation shows it on the way back
/// to the menu), the next level is selected and the progression (metal included) is saved.
/// </summary>
public class InGameStory : Story
{
	public new static InGameStory Instance
	{
		get { return Story.Instance as InGameStory; }
	}

	new void Start()
	{
		base.Start();
		ReadStoryFile();
		DisableNarration();
		if (YAMGEnemiesSpawn.Instance != null)
		{
			YAMGEnemiesSpawn.Instance.OnSpawnsEmpty += LevelOver;
		}
	}

	void LevelOver()
	{
		var level = FindLevel(LevelSelector.SelectedLevel);
		var medal = MedalForLevel();
		if (medal > LevelCompletion(level))
		{
			Progression.Add(level["id"].Str, medal.ToString());
		}
		SetNarrationScene();

		var nextLevel = FindNextLevel();
		if (nextLevel != null)
		{
			LevelSelector.SelectedLevel = nextLevel["levelfile"].Str;
		}
		Save();
	}

	public bool IsBossLevel(string levelfile)
	{
		var level = FindLevel(levelfile);
		return level != null && level.ContainsKey("boss") && level["boss"].Boolean;
	}
}
