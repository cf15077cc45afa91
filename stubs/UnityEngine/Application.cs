// Stand-in for the Unity engine: Application (data path, platform, URLs, quit).
using System;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		OSXPlayer = 1,
		WindowsPlayer = 2,
		IPhonePlayer = 8,
		Android = 11,
		LinuxPlayer = 13
	}

	public static class Application
	{
		public static string persistentDataPath { get; set; }

		public static RuntimePlatform platform { get; set; }

		internal static void Reset(string path)
		{
			persistentDataPath = path;
			platform = RuntimePlatform.WindowsPlayer;
		}

		// The device's browser is not rebuilt: the URL is recorded and printed.
		public static void OpenURL(string url)
		{
			EngineHost.OpenedUrls.Add(url);
			Console.WriteLine("OpenURL: " + url);
		}

		public static void Quit()
		{
			EngineHost.ApplicationQuit();
			PlayerPrefs.Save();
		}
	}
}
