// Stand-in for the Unity engine: Input, set by the host for a frame (no device is read).
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		private static readonly HashSet<KeyCode> KeysDown = new HashSet<KeyCode>();
		private static readonly Dictionary<string, float> Axes = new Dictionary<string, float>();

		public static string inputString { get; set; } = string.Empty;

		public static Vector3 acceleration { get; set; }

		public static bool GetKeyDown(KeyCode key)
		{
			return KeysDown.Contains(key);
		}

		public static float GetAxis(string axisName)
		{
			float value;
			return Axes.TryGetValue(axisName, out value) ? value : 0f;
		}

		// Host: the key goes down in the next frame.
		public static void SetKeyDown(KeyCode key)
		{
			KeysDown.Add(key);
		}

		// Host: the axis keeps this value until changed.
		public static void SetAxis(string axisName, float value)
		{
			Axes[axisName] = value;
		}

		internal static void Clear(bool all)
		{
			KeysDown.Clear();
			inputString = string.Empty;
			if (all)
			{
				Axes.Clear();
				acceleration = new Vector3(0f, 0f, 0f);
			}
		}
	}

	public enum KeyCode
	{
		None = 0,
		Backspace = 8,
		Tab = 9,
		Return = 13,
		Escape = 27,
		Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow = 273,
		DownArrow = 274,
		RightArrow = 275,
		LeftArrow = 276
	}
}
