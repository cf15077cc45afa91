using UnityEngine;

public class PauseMenu : MonoBehaviour
{
	public RectTransform PausePanel;
	public RectTransform MainPanel;

	/// <summary>
	/// The pause panel starts hidden; Pause and Resume swap which of the two panels is shown
	/// and stop or restart time.
	/// </summary>
	void Start()
	{
		PausePanel.gameObject.SetActive(false);
	}

	void Pause()
	{
		PausePanel.gameObject.SetActive(true);
		MainPanel.gameObject.SetActive(false);
		Time.timeScale = 0;
	}

	void Resume()
	{
		PausePanel.gameObject.SetActive(false);
		MainPanel.gameObject.SetActive(true);
		Time.timeScale = 1;
	}
}
