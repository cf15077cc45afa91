using UnityEngine;

/// <summary>
/// The level the player picked, kept in PlayerPrefs like WallSelector's values.
/// </summary>
public static class LevelSelector
{
	public enum Completion
	{
		INCOMPLETE,
		BRONZE,
		SILVER,
		GOLD
	}

	public static string SelectedLevel
	{
		get
		{
			return PlayerPrefs.GetString("SelectedLevel", "level1");
		}
		set
		{
			PlayerPrefs.SetString("SelectedLevel", value);
		}
	}

	/// <summary>
	/// Reads a medal stored by its name; anything else is INCOMPLETE.
	/// </summary>
	public static Completion Parse(string completion)
	{
		foreach (Completion c in System.Enum.GetValues(typeof(Completion)))
		{
			if (c.ToString() == completion)
			{
				return c;
			}
		}
		return Completion.INCOMPLETE;
	}
}
