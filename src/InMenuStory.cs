using System.Collections.Generic;
using System.Linq;
using Boomlagoon.JSON;

/// <summary>
/// The menu scene's story: reads the story at Start, sells items and holds the cheats'
/// progression changes. Every change is saved at once.
/// </summary>
public class InMenuStory : Story
{
	public delegate void ItemBoughtEvent(string itemName);
	public event ItemBoughtEvent OnItemBought;

	public new static InMenuStory Instance
	{
		get { return Story.Instance as InMenuStory; }
	}

	new void Start()
	{
		base.Start();
		ReadStoryFile();
	}

	/// <summary>
	/// Pays the item's next price and raises it to that price's level. False, with nothing
	/// changed, at max level or when the metal is short.
	/// </summary>
	public bool Buy(string itemName)
	{
		var price = FindPriceForItem(itemName);
		if (!price.HasValue || price.Value > MetalAvailable)
		{
			return false;
		}

		var item = FindItemNamed(itemName);
		var progress = ProgressForItem(item);
		MetalAvailable -= price.Value;
		Progression.Add(item["id"].Str, progress == null ? 1 : (int)progress.Number + 1);
		Save();

		if (OnItemBought != null)
		{
			OnItemBought(itemName);
		}
		return true;
	}

	public IEnumerable<JSONObject> LevelsOfWall(string wallName)
	{
		return GetOrderedLevelsForWall(wallName).Select(x => x.Obj);
	}

	public void LockAll()
	{
		Progression = new JSONObject {
			{ "metalCollected", 0 },
			{ "enemiesKilled", 0 }
		};
		Save();
	}

	public void UnlockAllLevels()
	{
		foreach (var level in Levels.Where(x => LevelCompletion(x.Obj) == LevelSelector.Completion.INCOMPLETE))
		{
			Progression.Add(level.Obj["id"].Str, LevelSelector.Completion.BRONZE.ToString());
		}
		Save();
	}

	public void UnlockAllGuns()
	{
		Unlock(BigGuns);
	}

	public void UnlockAllSa()
	{
		Unlock(SpecialAbilities);
	}

	public void UnlockAllUpgrades(int level)
	{
		foreach (var upgrade in Upgrades)
		{
			Progression.Add(upgrade.Value.Obj["id"].Str, level);
		}
		Save();
	}

	public void UnlockMaxUpgrades()
	{
		foreach (var upgrade in Upgrades)
		{
			Progression.Add(upgrade.Value.Obj["id"].Str, upgrade.Value.Obj["prices"].Array.Length - 1);
		}
		Save();
	}

	public void CheatCurrentLevelCompletion(LevelSelector.Completion completion)
	{
		SetCompletion(new[] { FindLevel(LevelSelector.SelectedLevel) }, completion);
	}

	public void CheatCurrentWallCompletion(LevelSelector.Completion completion)
	{
		SetCompletion(LevelsOfWall(WallSelector.SelectedWall), completion);
	}

	/// <summary>
	/// Owned items keep their level; the others are owned at level 0.
	/// </summary>
	void Unlock(JSONArray items)
	{
		foreach (var item in items.Where(x => !IsUnlocked(x.Obj)))
		{
			Progression.Add(item.Obj["id"].Str, 0);
		}
		Save();
	}

	/// <summary>
	/// INCOMPLETE takes the medal away: any entry would count as completed.
	/// </summary>
	void SetCompletion(IEnumerable<JSONObject> levels, LevelSelector.Completion completion)
	{
		foreach (var level in levels)
		{
			if (completion == LevelSelector.Completion.INCOMPLETE)
			{
				Progression.Remove(level["id"].Str);
			}
			else
			{
				Progression.Add(level["id"].Str, completion.ToString());
			}
		}
		Save();
	}
}
