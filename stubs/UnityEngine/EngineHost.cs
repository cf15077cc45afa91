// Stand-in for the Unity engine: the host's entry to run frames, scenes and the player loop.
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class EngineHost
	{
		internal static readonly List<GameObject> Objects = new List<GameObject>();
		internal static readonly List<Component> Components = new List<Component>();
		internal static readonly List<KeyValuePair<string, Action>> Scenes = new List<KeyValuePair<string, Action>>();
		internal static int FrameCount;
		internal static int PendingScene = -1;
		private static readonly List<KeyValuePair<Object, float>> Destroys = new List<KeyValuePair<Object, float>>();
		private static float _fixedAccumulator;

		public static bool QuitRequested { get; internal set; }

		public static List<string> OpenedUrls { get; } = new List<string>();

		// A clean engine: no objects, time 0, no input, empty PlayerPrefs, no scenes, default platform.
		public static void Reset(string persistentDataPath)
		{
			foreach (Component c in Components)
			{
				c.Destroyed = true;
			}
			foreach (GameObject go in Objects)
			{
				go.Destroyed = true;
				go.transform.Destroyed = true;
			}
			Objects.Clear();
			Components.Clear();
			Scenes.Clear();
			Destroys.Clear();
			Coroutines.Running.Clear();
			Invokes.Clear();
			Physics2DWorld.Clear();
			FrameCount = 0;
			PendingScene = -1;
			_fixedAccumulator = 0f;
			QuitRequested = false;
			OpenedUrls.Clear();
			Time.Reset();
			Input.Clear(true);
			SceneManager.Reset();
			Application.Reset(persistentDataPath);
			PlayerPrefs.Reset();
		}

		public static void RegisterScene(string name, Action build)
		{
			Scenes.Add(new KeyValuePair<string, Action>(name, build));
		}

		public static void Frame(float deltaTime = 1f / 30f)
		{
			FrameCount++;
			Time.Advance(deltaTime);
			RunStart();

			_fixedAccumulator += Time.deltaTime;
			float frameDelta = Time.deltaTime;
			// Nothing caps how many fixed steps one frame runs, unlike Unity, which limits them
			// with Time.maximumDeltaTime; here a 1 s frame at the default 0.02 step runs 50
			// FixedUpdates.
			while (_fixedAccumulator >= Time.fixedDeltaTime - 1e-5f && Time.fixedDeltaTime > 0f)
			{
				_fixedAccumulator -= Time.fixedDeltaTime;
				// Only deltaTime switches to the fixed step here, and Time.time keeps the frame's
				// value, whereas Unity reports Time.fixedTime as Time.time inside FixedUpdate.
				Time.deltaTime = Time.fixedDeltaTime;
				Run("FixedUpdate", mb => mb.Started, null);
				Physics2DWorld.Step(Time.fixedDeltaTime);
				Coroutines.Resume(true);
			}
			Time.deltaTime = frameDelta;

			// What the physics step switched on starts before its first Update, as in Unity.
			RunStart();
			Run("Update", mb => mb.Started, null);
			Coroutines.Resume(false);
			Run("LateUpdate", mb => mb.Started, null);
			Invokes.Run();
			EndOfFrame();
			Input.Clear(false);
		}

		private static void RunStart()
		{
			Run("Start", mb => !mb.Started, mb => mb.Started = true);
		}

		private static void Run(string message, Predicate<MonoBehaviour> when, Action<MonoBehaviour> before)
		{
			foreach (Component c in Components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && !mb.Destroyed && mb.Awoken && mb.enabled && mb.gameObject.activeInHierarchy && when(mb))
				{
					if (before != null)
					{
						before(mb);
					}
					Lifecycle.Call(mb, message);
				}
			}
		}

		internal static void ScheduleDestroy(Object obj, float at)
		{
			Destroys.Add(new KeyValuePair<Object, float>(obj, at));
		}

		private static void EndOfFrame()
		{
			foreach (KeyValuePair<Object, float> d in Destroys.ToArray())
			{
				if (Time.time >= d.Value)
				{
					Destroys.Remove(d);
					Lifecycle.DestroyNow(d.Key);
				}
			}
			if (PendingScene < 0)
			{
				return;
			}
			int index = PendingScene;
			PendingScene = -1;
			foreach (GameObject go in Objects.ToArray())
			{
				if (!go.Destroyed && go.transform.parent == null && !go.KeptOnLoad)
				{
					Lifecycle.DestroyNow(go);
				}
			}
			SceneManager.Activate(index, Scenes[index].Key);
			Scenes[index].Value();
			SceneManager.RaiseLoaded();
		}

		internal static void ApplicationQuit()
		{
			foreach (Component c in Components.ToArray())
			{
				if (c.gameObject.activeInHierarchy)
				{
					Lifecycle.Call(c, "OnApplicationQuit");
				}
			}
			QuitRequested = true;
		}
	}
}
