// Stand-in for the AudioController audio toolkit: no sound is produced, plays, mute and music state are recorded.
using System.Collections.Generic;
using UnityEngine;

public class AudioController : MonoBehaviour
{
	private static AudioController _instance;

	/// <summary>
	/// Ids started and not stopped, in the order they were played.
	/// </summary>
	public List<string> Playing = new List<string>();
	public bool SoundMuted;
	public bool MusicEnabled = true;

	void Awake()
	{
		_instance = this;
	}

	void OnDestroy()
	{
		if (_instance == this)
		{
			_instance = null;
		}
	}

	public static bool DoesInstanceExist()
	{
		return _instance != null;
	}

	public static void Play(string audioID)
	{
		Play(audioID, 1f, 0f, 0f);
	}

	public static void Play(string audioID, float volume, float delay, float startTime)
	{
		if (DoesInstanceExist())
		{
			_instance.Playing.Add(audioID);
		}
	}

	public static void Stop(string audioID, float fadeOut)
	{
		if (DoesInstanceExist())
		{
			_instance.Playing.RemoveAll(id => id == audioID);
		}
	}

	public static void MuteSound(bool mute)
	{
		if (DoesInstanceExist())
		{
			_instance.SoundMuted = mute;
		}
	}

	public static void EnableMusic(bool enable)
	{
		if (DoesInstanceExist())
		{
			_instance.MusicEnabled = enable;
		}
	}
}
