using System.IO;
using UnityEngine;

namespace Assets.Props.Init
{
	/// <summary>
	/// Which version of the game this build is and which kind of device runs it.
	/// </summary>
	public static class GameMode
	{
		public enum Versions
		{
			Normal,
			LightTelnero2016,
			LightAubonne2016
		}

		public enum TargetGroups
		{
			/// <summary>Phones and tablets, played by touching the screen.</summary>
			Touch,
			/// <summary>Keyboard or gamepad, navigating the menus by selection.</summary>
			Selection
		}

		public const string CheatFileName = "debug.marker";

		public static Versions Version { get; set; }

		public static bool IsUnderground { get; set; }

		static TargetGroups? _target;

		/// <summary>
		/// Follows Application.platform until the host sets it.
		/// </summary>
		public static TargetGroups Target
		{
			get
			{
				if (_target.HasValue)
				{
					return _target.Value;
				}
				return Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer
					? TargetGroups.Touch
					: TargetGroups.Selection;
			}
			set { _target = value; }
		}

		/// <summary>
		/// Tilting the device drives the vacuum only where there is a device to tilt.
		/// </summary>
		public static bool UseRotationReload
		{
			get { return Target == TargetGroups.Touch; }
		}

		public static string CheatFile()
		{
			return Application.persistentDataPath + "/" + CheatFileName;
		}

		/// <summary>
		/// True while the marker file exists, so the mode survives a restart.
		/// </summary>
		public static bool IsDebugMode
		{
			get { return File.Exists(CheatFile()); }
			set
			{
				if (value)
				{
					File.WriteAllText(CheatFile(), string.Empty);
				}
				else if (File.Exists(CheatFile()))
				{
					File.Delete(CheatFile());
				}
			}
		}
	}
}
