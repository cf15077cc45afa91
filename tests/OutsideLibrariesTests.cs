/*
 * Exercises the game code that wraps outside libraries: saving and reloading Stats, parsing the
 * story and progression JSON, the sound toggle's link to the AudioController, MobileInput's finger
 * events, and the rules by which the generic gesture recognizers raise OnGesture.
 */
using System.Collections.Generic;
using System.IO;
using Assets.Input;
using UnityEngine;
using Xunit;

public class OutsideLibrariesTests : EngineTest
{
	[Fact]
	public void StatsSavedAreReadBackByANewLoadButUnsavedOnesAreNot()
	{
		var stats = Stats.Instance;
		stats.Init();
		stats.AddMetal(5);
		stats.AddInGameBonus("Combo", 30);
		stats.Save();
		stats.AddMetal(100);

		// Init reloads only what was saved, so the unsaved 100 is lost: the false count is the
		// saved 5, while the true count starts again at 0.
		stats.Init();

		Assert.Equal(5, stats.GetMetalCount(false));
		Assert.Equal(0, stats.GetMetalCount(true));
		Assert.Equal(30, stats.GetAllInGameBonusCount(false)["Combo"]);
	}

	/// <summary>
	/// Two levels and one big gun whose prices are listed by upgrade level.
	/// </summary>
	const string StoryText = @"{
		""challenges"": [
			{ ""id"": ""l1"", ""levelfile"": ""level1"", ""wall"": ""MAIN WALL"", ""day"": 1 },
			{ ""id"": ""l2"", ""levelfile"": ""level2"", ""wall"": ""MAIN WALL"", ""day"": 2 }
		],
		""player"": {
			""bigGuns"": [ { ""id"": ""vulcain"", ""text"": ""Vulcain"", ""prices"": [0, 100, 250, 600] } ],
			""specialAbilities"": [],
			""upgrades"": {}
		}
	}";

	[Fact]
	public void StoryReadsTheStoryAndTheProgressionFiles()
	{
		File.WriteAllText(Application.persistentDataPath + "/story.json", StoryText);
		// With the gun at progression level 1, the expected price of 250 is the third entry of its
		// prices, the one after the owned level.
		File.WriteAllText(Story.ProgressionFile, @"{ ""metalCollected"": 320, ""vulcain"": 1 }");
		var story = new GameObject("story").AddComponent<Story>();

		story.ReadStoryFile();

		Assert.Equal("l2", story.FindLevel("level2")["id"].Str);
		Assert.Equal(320.0, story.MetalAvailable);
		Assert.Equal(250, story.FindPriceForItem("Vulcain"));
	}

	[Fact]
	public void SoundToggleMutesAndUnmutesTheAudioController()
	{
		// The pref is set before the components exist, so the AudioController starts muted with
		// music off.
		SoundToggle.SoundPref = false;
		var audio = new GameObject("audio").AddComponent<AudioController>();
		var toggle = new GameObject("toggle").AddComponent<SoundToggle>();
		Assert.True(audio.SoundMuted);
		Assert.False(audio.MusicEnabled);

		// SetMute updates the AudioController and also stores the choice back in SoundPref.
		toggle.SetMute(false);
		Assert.False(audio.SoundMuted);
		Assert.True(audio.MusicEnabled);
		Assert.True(SoundToggle.SoundPref);

		toggle.SetMute(true);
		Assert.True(audio.SoundMuted);
		Assert.False(SoundToggle.SoundPref);
	}

	[Fact]
	public void MobileInputReportsTouchesAimedAtItsObjectOnly()
	{
		var go = new GameObject("input");
		// MobileInput is internal to the game assembly.
		var input = (AInput)go.AddComponent(typeof(AInput).Assembly.GetType("Assets.Input.MobileInput"));
		var touches = new List<Vector3>();
		// Of the five messages only the second, fourth and fifth count: the first selects another
		// object and the third comes from finger 1, so only finger 0 on this object is reported,
		// as (x, y, 0).
		input.OnInputTouched += p => touches.Add(p);

		go.SendMessage("OnFingerDown", new FingerDownEvent { Selection = new GameObject("other"), Position = new Vector2(9, 9), Finger = new Finger { Index = 0 } });
		go.SendMessage("OnFingerDown", new FingerDownEvent { Selection = go, Position = new Vector2(3, 4), Finger = new Finger { Index = 0 } });
		go.SendMessage("OnFingerDown", new FingerDownEvent { Selection = go, Position = new Vector2(7, 7), Finger = new Finger { Index = 1 } });
		go.SendMessage("OnFingerMove", new FingerMotionEvent { Selection = go, Position = new Vector2(5, 6), Finger = new Finger { Index = 0 } });
		go.SendMessage("OnFingerUp", new FingerUpEvent { Selection = go, Position = new Vector2(5, 1), Finger = new Finger { Index = 0 } });

		Assert.Equal(new[] { new Vector3(3, 4, 0), new Vector3(5, 6, 0), new Vector3(5, 1, 0) }, touches);
	}

	/// <summary>
	/// These give the generic recognizer bases concrete types that can be added as components.
	/// </summary>
	public class Tap : DiscreteGesture { }
	public class TapRecognizer : DiscreteGestureRecognizer<Tap> { }
	public class Drag : ContinuousGesture { }
	public class DragRecognizer : ContinuousGestureRecognizer<Drag> { }

	[Fact]
	public void DiscreteRecognizerRaisesOnlyOnEnded()
	{
		var recognizer = new GameObject("tap").AddComponent<TapRecognizer>();
		var raised = new List<GestureRecognitionState>();
		recognizer.OnGesture += g => raised.Add(g.State);

		// A discrete gesture raises nothing on Started or on Failed; only Ended reaches OnGesture.
		var tap = recognizer.CreateGesture();
		tap.State = GestureRecognitionState.Started;
		tap.State = GestureRecognitionState.Ended;
		var failed = recognizer.CreateGesture();
		failed.State = GestureRecognitionState.Started;
		failed.State = GestureRecognitionState.Failed;

		Assert.Equal(new[] { GestureRecognitionState.Ended }, raised);
	}

	[Fact]
	public void ContinuousRecognizerRaisesStartEndAndOnlyFailuresAfterAStart()
	{
		var recognizer = new GameObject("drag").AddComponent<DragRecognizer>();
		var raised = new List<GestureRecognitionState>();
		recognizer.OnGesture += g => raised.Add(g.State);

		var drag = recognizer.CreateGesture();
		drag.State = GestureRecognitionState.Started;
		drag.State = GestureRecognitionState.InProgress;
		drag.State = GestureRecognitionState.Ended;
		// InProgress never raises, and a failure with no prior Start raises nothing, but a failure
		// after Started is reported.
		recognizer.CreateGesture().State = GestureRecognitionState.Failed;
		var broken = recognizer.CreateGesture();
		broken.State = GestureRecognitionState.Started;
		broken.State = GestureRecognitionState.Failed;

		Assert.Equal(new[] { GestureRecognitionState.Started, GestureRecognitionState.Ended, GestureRecognitionState.Started, GestureRecognitionState.Failed }, raised);
	}
}
