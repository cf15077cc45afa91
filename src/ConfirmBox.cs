using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A yes/no question. Closing, either way, forgets the handlers.
/// </summary>
public class ConfirmBox : MonoBehaviour
{
	public Text Question;

	public event Action OnConfirm;

	public string PromptYesNo
	{
		get { return Question.text; }
		set { Question.text = value; }
	}

	public void Confirm()
	{
		if (OnConfirm != null)
		{
			OnConfirm();
		}
		Close();
	}

	public void Refuse()
	{
		Close();
	}

	void Close()
	{
		OnConfirm = null;
		gameObject.SetActive(false);
	}
}
