/// <summary>
/// The game scene's story: reads the story at Start and sets the played level's narration,
/// which Navigation shows on the way back to the menu.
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
		SetNarrationScene();
	}

	public bool IsBossLevel(string levelfile)
	{
		var level = FindLevel(levelfile);
		return level != null && level.ContainsKey("boss") && level["boss"].Boolean;
	}
}
