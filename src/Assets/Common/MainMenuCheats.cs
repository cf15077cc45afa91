/*
 * Watches keys typed in the menu for fixed words and, when a word is completed, changes debug
 * mode, level or wall completion or the overall unlock state, or restarts the game; it also offers
 * static helpers that back up, restore and delete the progression file. Start pairs each word with
 * its action in a CheatCode, and Update feeds every typed character to every CheatCode, each of
 * which tracks its own progress. Most actions change progression through InMenuStory.Instance and
 * then reload the active scene.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Assets.Props.Init;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Assets.Common
{
	public class MainMenuCheats : MonoBehaviour
	{
		LinkedList<CheatCode> cheatCodes = new LinkedList<CheatCode>();

		void Start ()
		{
			cheatCodes.AddLast (new CheatCode ("debug", () => GameMode.IsDebugMode = true));
			cheatCodes.AddLast (new CheatCode ("prod", () => GameMode.IsDebugMode = false));
			cheatCodes.AddLast (new CheatCode ("levelgold", () => LevelCheat (LevelSelector.Completion.GOLD)));
			cheatCodes.AddLast (new CheatCode ("levelsilver", () => LevelCheat (LevelSelector.Completion.SILVER)));
			cheatCodes.AddLast (new CheatCode ("levelbronze", () => LevelCheat (LevelSelector.Completion.BRONZE)));
			cheatCodes.AddLast (new CheatCode ("levellock", () => LevelCheat (LevelSelector.Completion.INCOMPLETE)));
			cheatCodes.AddLast (new CheatCode ("wallgold", () => WallCheat (LevelSelector.Completion.GOLD)));
			cheatCodes.AddLast (new CheatCode ("wallsilver", () => WallCheat (LevelSelector.Completion.SILVER)));
			cheatCodes.AddLast (new CheatCode ("wallbronze", () => WallCheat (LevelSelector.Completion.BRONZE)));
			cheatCodes.AddLast (new CheatCode ("walllock", () => WallCheat (LevelSelector.Completion.INCOMPLETE)));
			cheatCodes.AddLast (new CheatCode ("winall", UnlockAll));
			cheatCodes.AddLast (new CheatCode ("lockall", LockAll));
			cheatCodes.AddLast (new CheatCode ("reload", RestartGame));
		}

		void Update ()
		{
			// inputString holds every character typed this frame, fed in order, and each is
			// offered to all codes, so one key can advance several words that share a start, e.g.
			// 'l' advances levelgold, levellock and lockall together.
			foreach (var key in UnityEngine.Input.inputString) {
				foreach (var code in cheatCodes) {
					code.Input (key.ToString (), Time.time);
				}
			}
		}

		static void LevelCheat (LevelSelector.Completion completion)
		{
			InMenuStory.Instance.CheatCurrentLevelCompletion (completion);
			ReloadScene ();
		}

		static void WallCheat (LevelSelector.Completion completion)
		{
			InMenuStory.Instance.CheatCurrentWallCompletion (completion);
			ReloadScene ();
		}

		public static void RestartGame ()
		{
			SceneManager.LoadScene ("init");
		}

		public static void DeleteDebugMarkerFile ()
		{
			if (File.Exists (GameMode.CheatFile ())) {
				File.Delete (GameMode.CheatFile ());
			}
		}

		public static void ClearBackup ()
		{
			if (HasBackup ()) {
				File.Delete (Story.ProgressionFile + ".backup");
			}
		}

		/// <summary>
		/// Does nothing without a .backup file; otherwise the in-memory story is locked before the
		/// file is overwritten, then the backup is deleted and the scene reloads.
		/// </summary>
		public static void FromBackup ()
		{
			if (HasBackup ()) {
				InMenuStory.Instance.LockAll ();
				File.Copy (Story.ProgressionFile + ".backup", Story.ProgressionFile, true);
				ClearBackup ();
				ReloadScene ();
			}
		}

		public static void ReloadScene ()
		{
			SceneManager.LoadScene (SceneManager.GetActiveScene().buildIndex);
		}

		public static bool HasBackup ()
		{
			return File.Exists (Story.ProgressionFile + ".backup");
		}

		/// <summary>
		/// File.Copy without overwrite throws if a .backup already exists or the progression file
		/// is missing, so HasBackup or ClearBackup may be needed first.
		/// </summary>
		public static void BackupProgression ()
		{
			File.Copy (Story.ProgressionFile, Story.ProgressionFile + ".backup");
		}

		public static void LockAll ()
		{
			InMenuStory.Instance.LockAll ();
			ReloadScene ();
		}

		public static void UnlockAll ()
		{
			Debug.Log ("unlocking everything");
			InMenuStory.Instance.UnlockAllLevels ();
			InMenuStory.Instance.UnlockAllGuns ();
			InMenuStory.Instance.UnlockAllSa ();
			InMenuStory.Instance.UnlockMaxUpgrades ();
			ReloadScene ();
		}
	}

	/// <summary>
	/// Matches one word typed one character at a time, allowing at most MaxDelay seconds between
	/// consecutive matching characters.
	/// </summary>
	class CheatCode
	{
		const float MaxDelay = 1.0f;

		int _index;
		float _lastKeyTimestamp;
		readonly string _code;
		readonly Action _onSuccess;

		public CheatCode (string code, Action successAction)
		{
			_code = code.ToLower ();
			_onSuccess = successAction;
		}

		/// <summary>
		/// Returns true only for the key that completes the word, after running its action; every
		/// other key returns false.
		/// </summary>
		public bool Input (string key, float timestamp)
		{
			// A pause longer than MaxDelay restarts the word, e.g. 'd' and 'e' at 2.0 s, then 'b'
			// at 3.5 s: 1.5 > 1.0, so the index resets and 'b' is compared with 'd'.
			if (_index > 0 && timestamp - _lastKeyTimestamp > MaxDelay) {
				_index = 0;
			}

			// The code is lowercased but the key is not, so uppercase input never matches; a
			// mismatch restarts without retesting the key as the first character, so "ddebug"
			// fails: the second 'd' misses 'e' and is dropped.
			if (key == _code.Substring (_index, 1)) {
				_index++;
				_lastKeyTimestamp = timestamp;
				// Reaching the word's length runs the action, then restarts matching from the
				// first character.
				if (_index == _code.Length) {
					_onSuccess ();
					_index = 0;
					_lastKeyTimestamp = 0;
					Debug.Log ("Cheat: " + _code);
					return true;
				}
			} else {
				_index = 0;
				_lastKeyTimestamp = 0;
			}

			return false;
		}
	}
}
