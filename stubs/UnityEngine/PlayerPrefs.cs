// Stand-in for the Unity engine: PlayerPrefs kept in memory, saved to a file in Application.persistentDataPath.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		private const string FileName = "playerprefs.json";
		private static Dictionary<string, string[]> _values;

		// Each value is { type, text }: type "i", "f" or "s".
		private static Dictionary<string, string[]> Values
		{
			get
			{
				if (_values == null)
				{
					string file = Path.Combine(Application.persistentDataPath ?? ".", FileName);
					_values = File.Exists(file)
						? JsonSerializer.Deserialize<Dictionary<string, string[]>>(File.ReadAllText(file))
						: new Dictionary<string, string[]>();
				}
				return _values;
			}
		}

		internal static void Reset()
		{
			_values = null;
		}

		private static string Get(string key, string type)
		{
			string[] v;
			return Values.TryGetValue(key, out v) && v[0] == type ? v[1] : null;
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			string v = Get(key, "i");
			return v == null ? defaultValue : int.Parse(v, CultureInfo.InvariantCulture);
		}

		public static float GetFloat(string key, float defaultValue = 0f)
		{
			string v = Get(key, "f");
			return v == null ? defaultValue : float.Parse(v, CultureInfo.InvariantCulture);
		}

		public static string GetString(string key, string defaultValue = "")
		{
			return Get(key, "s") ?? defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			Values[key] = new[] { "i", value.ToString(CultureInfo.InvariantCulture) };
		}

		public static void SetFloat(string key, float value)
		{
			Values[key] = new[] { "f", value.ToString("R", CultureInfo.InvariantCulture) };
		}

		public static void SetString(string key, string value)
		{
			Values[key] = new[] { "s", value };
		}

		public static bool HasKey(string key)
		{
			return Values.ContainsKey(key);
		}

		/// <summary>
		/// Unity also has DeleteKey for a single key; this stub can only clear everything.
		/// </summary>
		public static void DeleteAll()
		{
			Values.Clear();
		}

		public static void Save()
		{
			if (Application.persistentDataPath == null)
			{
				return;
			}
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(Path.Combine(Application.persistentDataPath, FileName), JsonSerializer.Serialize(Values));
		}
	}
}
