/*
 * Holds the story definition and the player's progression and answers questions about them.
 * ReadStoryFile must run first: it loads the story JSON from the data folder or a built-in
 * default, loads the progression file, then splits out the challenges array and the player object.
 * Level queries walk the challenges by id, level file, wall and day; shop queries look items up in
 * the player object and read prices indexed by progression. Save writes progression to disk, while
 * narration flags and the premium flag live in PlayerPrefs.
 */
using Assets.Props.Init;
using UnityEngine;
using Boomlagoon.JSON;
using System.Linq;
using System.IO;

public class Story : MonoBehaviour
{
	public delegate void StoryLoadedEvent(JSONObject json);
	public static event StoryLoadedEvent OnStoryLoaded;
	public const string ProgressionFileName = "progression.json";

	public static Story Instance {private set; get; }
	public bool StoryLoaded { private set; get; }

	public JSONObject Progression;
	protected JSONObject _story;
	protected JSONArray Levels;
	protected JSONObject Player;

	public static string ProgressionFile
	{
		get { return Application.persistentDataPath + "/" + ProgressionFileName; }
	}

	protected void Awake()
    {
        // The last Story to awake becomes Instance.
        Instance = this;
    }

	protected void Start()
	{
		StoryLoaded = false;
	}

    public void ReadStoryFile()
    {
        // Debug mode reads a separate staging file and asks the default for its debug variant.
        string storyName = "/story.json";
        if (GameMode.IsDebugMode)
        {
            storyName = "/story_staging.json";
        }

        //ouvrir le fichier d'histoire dans le filesystem du jeu
        string storyPath = Application.persistentDataPath + storyName;

        if (File.Exists(storyPath))
        {
            _story = JSONObject.Parse(File.ReadAllText(storyPath));
        }
        else
        {
            _story = JSONObject.Parse(Default.getJSONStory(GameMode.IsDebugMode));
        }

        try {
            // Any exception, such as a missing file, starts a fresh progression with 0 metal and 0
            // kills.
            Progression = JSONObject.Parse(File.ReadAllText(ProgressionFile));
        }
        catch (System.Exception) {
            Progression = new JSONObject {
                { "metalCollected", 0 },
                { "enemiesKilled", 0 }
            };
        }

        //obtenir les différentes sections
        Levels = _story.GetArray("challenges");
        Player = _story.GetObject("player");

		StoryLoaded = true;
		if (OnStoryLoaded != null)
		{
			OnStoryLoaded(_story);
		}
    }

	public JSONValue ProgressForItem(JSONObject obj)
	{
		if (Progression == null)
		{
			return null;
		}
		// Progression is keyed by the item's id; an item without an id yields null.
		return obj.ContainsKey("id") ? Progression[obj["id"].Str] : null;
	}

	public bool IsMaxLevel (string itemName)
	{
		return FindPriceForItem(itemName) == null;
	}

	public bool IsUnlocked(JSONObject obj)
	{
		return !(Progression[obj["id"].Str] == null);
	}

	/// <summary>
	/// A level with no recorded entry is INCOMPLETE; otherwise the stored string is parsed into a
	/// completion value.
	/// </summary>
	public LevelSelector.Completion LevelCompletion(JSONObject level)
	{
		var result = Progression[level["id"].Str];

		return result == null	//if null, then no medal available
			? LevelSelector.Completion.INCOMPLETE
			: LevelSelector.Parse(result.Str);
	}

    public void Save() {
        File.WriteAllText(ProgressionFile, Progression.ToString());
		PlayerPrefs.Save();
    }

	public JSONObject FindLevel(string levelfileName)
    {
        var result = Levels.FirstOrDefault(x => x.Obj["levelfile"].Str == levelfileName);
        return (result != null) ? result.Obj : null;
    }

	public JSONObject FindLevelById(string id)
	{
		var result = Levels.FirstOrDefault(x => x.Obj["id"].Str == id);
		return (result != null) ? result.Obj : null;
	}

    public void SetNarrationScene()
    {
        var level = FindLevel(LevelSelector.SelectedLevel);

        NarrationScene = level.ContainsKey("narration") ? level["narration"].Str : string.Empty;

        //Special condition
        if (HasCompletedAllOriginalWalls() && !HasSeenNarration("chapter9"))
        {
            NarrationScene = "chapter9";
        }
    }

	public static void DisableNarration()
	{
		NarrationScene = string.Empty;
	}

    public JSONObject FindNextLevel()
    {
		var orderedLevels = GetOrderedLevelsForWall(WallSelector.SelectedWall);

		// Skips up to the selected level and takes the entry after it; if the selected level is
		// last or not on this wall, the result is null.
		var nextLevel = orderedLevels.SkipWhile(x => x.Obj["levelfile"].Str != LevelSelector.SelectedLevel).ElementAtOrDefault(1);

		if (nextLevel == null)
		{
			return null;
		}

		if (!nextLevel.Obj.ContainsKey("required") || nextLevel.Obj["required"].Str == string.Empty)
		{
			return nextLevel.Obj;
		}

		if (IsLevelUnlocked(nextLevel))
		{
			return nextLevel.Obj;
		}

		return null;
    }

	public bool IsLevelUnlocked(JSONValue level)
	{
		if (!level.Obj.ContainsKey("required") || level.Obj["required"].Str == string.Empty)
			return true;

		// Several ids may be separated by semicolons, commas or spaces; ids matching no level are
		// ignored, and any one INCOMPLETE requirement locks the level.
		var requiredLevels = level.Obj["required"].Str.Split(new[] { ';', ',', ' ' });

		foreach (var requiredLevelId in requiredLevels)
		{
			var requiredLevel = FindLevelById(requiredLevelId);
			if (requiredLevel != null)
			{
				var progression = LevelCompletion(requiredLevel);

				if (progression == LevelSelector.Completion.INCOMPLETE)
				{
					return false;
				}
			}
		}
		return true;
	}

	public static LevelSelector.Completion MedalForLevel()
	{
		// Medal is chosen by remaining wall health: exactly 90 gives SILVER, exactly 50 gives
		// BRONZE, and 0 or less gives INCOMPLETE.
		float currentWallHealth = MainBase.FinalBaseHealth;

		if (currentWallHealth > 90f)
			return LevelSelector.Completion.GOLD;

		if (currentWallHealth > 50f)
			return LevelSelector.Completion.SILVER;

		if (currentWallHealth > 0f)
			return LevelSelector.Completion.BRONZE;

		return LevelSelector.Completion.INCOMPLETE;
	}

	protected IOrderedEnumerable<JSONValue> GetOrderedLevelsForWall(string wallName)
	{
		var levelsOfTheWall = Levels.Where(x => x != null && x.Obj.ContainsKey("wall") && x.Obj.ContainsKey("day") && x.Obj["wall"].Str == wallName);

		// Levels missing a wall or day are excluded before ordering by day.
		return levelsOfTheWall.OrderBy(x => x.Obj["day"].Number);
	}

	public bool CanBuyAnything ()
	{
		return CanBuyAnyUpgrade();
	}

	public bool CanBuyAnyUpgrade()
	{
		bool canBuy = false;

		// True when at least one upgrade has a next price no higher than the metal collected.
		foreach (var upgrade in Upgrades)
		{
			var item = upgrade.Value.Obj;
			var price = FindPriceForItem(item);
			if (price.HasValue && price.Value <= MetalAvailable)
			{
				canBuy = true;
			}
		}

		return canBuy;
	}

	public JSONObject FindItemNamed(string text)
	{
		if (BigGuns != null)
		{
			// Searched in order: big guns by text, special abilities by text, then upgrades by
			// key, so the first match wins.
			var resultBG = BigGuns.FirstOrDefault(x => x.Obj["text"].Str == text);

			if (resultBG != null)
				return resultBG.Obj;
		}

		if (SpecialAbilities != null)
		{
			var resultSA = SpecialAbilities.FirstOrDefault(x => x.Obj["text"].Str == text);
			if (resultSA != null)
				return resultSA.Obj;
		}

		if (Upgrades != null)
		{
			var resultUpgrade = Upgrades[text];
			if (resultUpgrade != null)
				return resultUpgrade.Obj;
		}

		return null;
	}

	public int? FindPriceForItem(string text)
	{
		var jsonItem = FindItemNamed(text);
		return FindPriceForItem(jsonItem);
	}

	/// <summary>
	/// Price index 0 is never returned: with no progress the next price is index 1. E.g. prices 0,
	/// 100, 250 give 100 with no progress, 250 at progress 1 and null at progress 2, which
	/// IsMaxLevel treats as the top.
	/// </summary>
	private int? FindPriceForItem(JSONObject jsonItem)
	{
		var progress = ProgressForItem(jsonItem);

        if (progress == null)
        {
            return jsonItem["prices"].Array.Length > 1
                ? (int)jsonItem["prices"].Array[1].Number
                : (int?)null;
        }

	    var progressId = (int) progress.Number;

        if (progressId + 1 < jsonItem["prices"].Array.Length)
	    {
	        return (int)jsonItem["prices"].Array[progressId + 1].Number;
	    }

        return null;
	}

	public double MetalAvailable
	{
		get
		{
			// Returns 0 when progression is not loaded or has no metal entry.
			return Progression != null ? (Progression.ContainsKey("metalCollected") ? Progression["metalCollected"].Number : 0.0) : 0.0 ;
		}
		set
		{
			Progression["metalCollected"].Number = value;
		}
	}
	
	public bool HasPremiumRecycler
	{
		get
		{
			// Kept in PlayerPrefs rather than in progression; any value above 0 counts as owned.
			return PlayerPrefs.GetInt("iap_premium_recycler", 0) > 0;
		}
		set
		{
			PlayerPrefs.SetInt("iap_premium_recycler", value ? 1 : 0);
		}
	}	
	
	public JSONArray BigGuns { get { return Player["bigGuns"].Array; } }
	public JSONArray SpecialAbilities{ get { return Player["specialAbilities"].Array; } }
	public JSONObject Upgrades{ get { return Player["upgrades"].Obj; } }
	public JSONObject DropChances{ get { return Player["dropChances"].Obj; } }

    public static string NarrationScene
    {
        // Static and backed by PlayerPrefs, so the choice survives scene loads without a Story
        // instance.
        get { return PlayerPrefs.GetString("NarrationScene", string.Empty); }
        private set { PlayerPrefs.SetString("NarrationScene", value); }
    }

    public bool HasSeenNarration(string chapterName)
    {
        // Each chapter has its own PlayerPrefs flag, set to 1 by SetNarrationDone.
        return (PlayerPrefs.GetInt(string.Format("NarrationDone_{0}", chapterName), 0) == 1);
    }

    public void SetNarrationDone(string chapterName)
    {
        PlayerPrefs.SetInt(string.Format("NarrationDone_{0}", chapterName), 1);
    }

	public bool HasAllGold()
	{
		// Only levels with a non-empty wall count; with none, All returns true.
		var wallLevels = Levels.Where(level => IsWallLevel(level.Obj));
		return wallLevels.All(level => LevelCompletion(level.Obj) == LevelSelector.Completion.GOLD);
	}

	public bool HasCompletedAllLevels()
	{
		var wallLevels = Levels.Where(level => IsWallLevel(level.Obj));
		return wallLevels.All(level => LevelCompletion(level.Obj) != LevelSelector.Completion.INCOMPLETE);
	}

	private bool IsWallLevel(JSONObject level)
	{
		return level["wall"] != null && level["wall"].Str != string.Empty;
	}

	public bool HasCompletedAllOriginalWalls()
	{
		// Only levels on these wall names are checked; levels on any other wall are ignored.
		string[] originalNames = new string[] {"MAIN WALL", "PIPES WALL", "MAIN GATE", "DOCKS", "SEWERS", "DARKGATE", "CONTROL TOWER"};
		var wallLevels = Levels.Where(level => IsWallLevel(level.Obj) && originalNames.Any(wallName => wallName == level.Obj["wall"].Str));	
		return wallLevels.All(level => LevelCompletion(level.Obj) != LevelSelector.Completion.INCOMPLETE);
	}
}
