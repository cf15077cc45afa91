using UnityEngine;

public class PauseMenu : MonoBehaviour
{
	public RectTransform PausePanel;
	public RectTransform MainPanel;

	/// <summary>
	/// The pause panel starts hidden; Pause and Resume swap which of the two panels is shown.
	/// </summary>
	void Start()
	{
		PausePanel.gameObject.SetActive(false);
	}

	void Pause()
	{
		PausePanel.gameObject.SetActive(true);
		MainPanel.gameObject.SetActive(false);
	}

	void Resume()
	{
		PausePanel.gameObject.SetActive(false);
		MainPanel.gameObject.SetActive(true);
	}
}
