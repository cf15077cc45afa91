// Stand-in for the Unity engine: SceneManager; scenes are built by the builders the host registered.
using System;

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode
	{
		/// <summary>
		/// Unity also has Additive = 1; only single loading exists in this stub.
		/// </summary>
		Single = 0
	}

	public struct Scene
	{
		public string name { get; internal set; }
		public int buildIndex { get; internal set; }
	}

	public static class SceneManager
	{
		private static Scene _active;

		public static event Action<Scene, LoadSceneMode> sceneLoaded;

		public static Scene GetActiveScene()
		{
			return _active;
		}

		// Loaded at the end of the frame.
		public static void LoadScene(string sceneName)
		{
			int index = EngineHost.Scenes.FindIndex(s => s.Key == sceneName);
			if (index < 0)
			{
				Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been registered.");
				return;
			}
			EngineHost.PendingScene = index;
		}

		public static void LoadScene(int sceneBuildIndex)
		{
			if (sceneBuildIndex < 0 || sceneBuildIndex >= EngineHost.Scenes.Count)
			{
				Debug.LogError("Scene with build index " + sceneBuildIndex + " couldn't be loaded.");
				return;
			}
			EngineHost.PendingScene = sceneBuildIndex;
		}

		internal static void Reset()
		{
			_active = new Scene { name = string.Empty, buildIndex = -1 };
			sceneLoaded = null;
		}

		internal static void Activate(int index, string name)
		{
			_active = new Scene { name = name, buildIndex = index };
		}

		internal static void RaiseLoaded()
		{
			if (sceneLoaded != null)
			{
				sceneLoaded(_active, LoadSceneMode.Single);
			}
		}
	}
}
