using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the selected wall's name and the medal of each of its days.
/// </summary>
public class LevelSelectionPanel : MonoBehaviour
{
	public Text Text;

	public void UpdateText(string wallName)
	{
		var lines = InMenuStory.Instance.LevelsOfWall(wallName)
			.Select(level => string.Format("Day {0}: {1}", level["day"].Number, InMenuStory.Instance.LevelCompletion(level)));
		Text.text = wallName + "\n" + string.Join("\n", lines.ToArray());
	}
}
