/*
 * Checks stats bookkeeping, tutorial step chains, visual effects, input, menus and link building,
 * one scenario per test. Each scenario is built from throwaway GameObjects, driven by advancing
 * frames, and then judged through public fields, PlayerPrefs, files and the URLs that EngineHost
 * records. Make adds a component while its object is inactive and then restores the object's
 * previous active state. Prefab hangs an object under an inactive parent so that it stays dormant,
 * and Clones finds its instantiated copies.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Assets.Input;
using Assets.Props.Init;
using Assets.Props.Player;
using Boomlagoon.JSON;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;
using P = TutorialPanel;

public class StatsTutorialEffectsAndMenusTests : EngineTest
{
	// Fields are set before Awake, as a scene sets them.
	static T Make<T>(Action<T> set = null, GameObject go = null) where T : Component
	{
		go = go ?? Go();
		// The object's previous active state is restored at the end, so an object that Step has
		// already deactivated stays inactive until the test turns it on.
		bool was = go.activeSelf;
		go.SetActive(false);
		var c = go.AddComponent<T>();
		if (set != null)
			set(c);
		go.SetActive(was);
		return c;
	}

	static GameObject Go(string name = "") => new GameObject(name);

	static GameObject Prefab(string name)
	{
		var p = Go(name);
		// Only the parent is deactivated, so the prefab keeps activeSelf true while never running
		// on its own.
		p.transform.parent = Go().transform;
		p.transform.parent.gameObject.SetActive(false);
		return p;
	}

	/// <summary>
	/// Instantiated copies get a "(Clone)" suffix, so the prefab itself is not counted here.
	/// FindObjectsOfType also skips inactive objects by default.
	/// </summary>
	static Transform[] Clones(string name) => Object.FindObjectsOfType<Transform>().Where(t => t.name == name + "(Clone)").ToArray();

	static Sprite Sp(string name) => Sprite.Create(new Texture2D(1, 1) { name = name }, new Rect(0, 0, 1, 1), Vector2.zero);

	static SpaceShip Ship()
	{
		var zone = Go().AddComponent<BoxCollider2D>();
		// The ship's ReloadZone is assigned before Awake runs, and the vacuum test later toggles
		// it through NoReloadZone and ResetReloadZone.
		return Make<SpaceShip>(s => s.ReloadZone = zone);
	}

	static Camera Cam()
	{
		// The MainCamera tag lets Camera.main find this camera. Its x of 3 is the base for the
		// expected x in ScreenPlacementAndVariables.
		var cam = new GameObject { tag = "MainCamera" };
		cam.transform.position = new Vector3(3, 1, -10);
		return cam.AddComponent<Camera>();
	}

	/// <summary>
	/// Returns the current and max streak for the false store, then the same pair for the true
	/// store.
	/// </summary>
	static int[] Streaks(Stats s) => new[] { s.GetCurrentStreak(false), s.GetMaxStreak(false), s.GetCurrentStreak(true), s.GetMaxStreak(true) };

	[Fact]
	public void GameSceneSavesStatsAndClearsTheLevelStore()
	{
		var s = Stats.Instance;
		s.Init();
		// Registering the game scene gives LoadGameLevel something to load.
		EngineHost.RegisterScene(Navigation.N_Game, () => Go().AddComponent<Navigation>());
		s.AddMetal(7);
		Go().AddComponent<Navigation>().LoadGameLevel();
		Frames(1);
		// Re-reading the file shows the 7 metal was saved, and the true count of 0 shows that
		// loading the scene cleared that store.
		s.ReadStatsFile();
		Assert.Equal(new[] { 7, 0 }, new[] { s.GetMetalCount(false), s.GetMetalCount(true) });
	}

	[Fact]
	public void StreaksKillsDamageAndBonusesKeepTheirRules()
	{
		var s = Stats.Instance;
		s.Init();
		for (int i = 0; i < 3; i++)
			s.AddHit();
		s.AddMiss();
		s.AddHit();
		// Three hits build a streak of 3, the miss drops the current streak, and the next hit
		// restarts it at 1; both stores agree at this point.
		Assert.Equal(new[] { 1, 3, 1, 3 }, Streaks(s));
		s.ResetTempStats();
		s.AddHit();
		// ResetTempStats cleared only the true store: the false current streak goes from 1 to 2,
		// while the true pair restarts at current 1 and max 1.
		Assert.Equal(new[] { 2, 3, 1, 1 }, Streaks(s));

		s.AddKill(Enemy.EnemiesTypes.Rhino, 0, 1.5f);
		s.AddKill(Enemy.EnemiesTypes.Rhino, 1, 0.25f);
		s.AddKill(Enemy.EnemiesTypes.Rhino, 3, 0f);
		// A kill of type None is expected not to count, so the true total stays at the three Rhino
		// kills.
		s.AddKill(Enemy.EnemiesTypes.None, 0, 0f);
		s.AddInGameBonus("COMBO", 10);
		s.AddInGameBonus("COMBO", 5);
		// A bonus worth 0 is expected to be left out of the totals.
		s.AddInGameBonus("FREE", 0);
		Assert.Equal(new[] { 3, 3, 1, 2 }, new[] { s.GetKillCount(Enemy.EnemiesTypes.Rhino, false), s.GetKillCount(true), s.GetDamageCount(false), s.GetInGameBonusCount("COMBO", true) });
		Assert.Equal(new[] { 1, 1, 0, 1 }, new[] { (int)s.Statistics["Rhino0Killed"].Number, (int)s.Statistics["Rhino1Killed"].Number, s.GetKillCount(Enemy.EnemiesTypes.Narval, false), s.GetKillCount(Enemy.EnemiesTypes.Rhino, 1, false) });
		Assert.Equal(new Dictionary<string, int> { { "COMBO", 15 } }, s.GetAllInGameBonusCount(false));
	}

	static P Panel()
	{
		// Each prompt gets an Animator because the tests read its "Visible" bool.
		Func<Text> box = () => { var t = Go().AddComponent<Text>(); t.gameObject.AddComponent<Animator>(); return t; };
		return Make<P>(p =>
		{
			p.TopBoxPrompt = box();
			p.CenterBoxPrompt = box();
			// Both icons share one Image, so the top icon's sprite shows whichever panel was drawn
			// last.
			p.TopBoxCharacterIcon = p.CenterBoxCharacterIcon = Go().AddComponent<Image>();
			p.GirlSprite = Sp("girl");
		});
	}

	static TutorialStep Step(P panel, string text, TutorialStep next = null, GameObject go = null)
	{
		go = go ?? Go();
		// The step starts inactive and only runs once the test activates it.
		go.SetActive(false);
		return Make<TutorialStep>(s => { s.TutoPanel = panel; s.TextToSay = text; s.NextStep = next; }, go);
	}

	[Fact]
	public void TutorialStepsInAndOutOnConditions()
	{
		var panel = Panel();
		var b = Step(panel, "second");
		b.WhichPanel = P.Panels.CenterBox;
		b.FadeOut = true;
		var a = Step(panel, "first", b);
		a.FadeIn = a.StepInOnCondition = a.StepOutOnCondition = true;
		a.Character = P.Characters.GIRL;
		a.StepKey = "k";
		var shown = a.ActivateWhenSteppingIn = Go();
		// A WaitTime of 0.5 on the same object sends StepInVerified, which the StepInOnCondition
		// setting waits for.
		Make<WaitTime>(w => { w.TimeToWait = 0.5f; w.SendStepInVerified = true; }, a.gameObject);
		a.gameObject.SetActive(true);
		// This StepOutVerified arrives before the step has stepped in; the assertions after the
		// wait expect it to be ignored.
		a.SendMessage("StepOutVerified");
		Frames(17);
		Assert.Equal("first girl", panel.TopBoxPrompt.text + " " + panel.TopBoxCharacterIcon.sprite.name);
		Assert.True(panel.TopBoxPrompt.GetComponent<Animator>().Bools["Visible"] && shown.activeSelf);
		a.SendMessage("StepOutVerified");
		// Stepping out deactivates the step and its ActivateWhenSteppingIn object, stores 1 under
		// StepKey, and hands the text to the next step's center box.
		Assert.False(a.gameObject.activeSelf || shown.activeSelf || panel.CenterBoxPrompt.GetComponent<Animator>().Bools["Visible"]);
		Assert.Equal(1, PlayerPrefs.GetInt("k"));
		Assert.Equal("second", panel.CenterBoxPrompt.text);
	}

	[Fact]
	public void PlayedOrFailedStepsSkipAhead()
	{
		var panel = Panel();
		Ship();
		// One frame lets the ship start before any step checks its conditions.
		Frames(1);
		// Because key "k" is already 1, step a counts as already played. Step b carries
		// RequireDisconnected, which is expected to fail while a ship exists, so the chain lands
		// on c.
		PlayerPrefs.SetInt("k", 1);
		var c = Step(panel, "third");
		c.StepOutOnCondition = true;
		var b = Step(panel, "second", c);
		b.gameObject.AddComponent<RequireDisconnected>();
		var a = Step(panel, "first", b);
		a.StepKey = "k";
		a.gameObject.SetActive(true);
		Assert.Equal(new[] { false, false, true }, new[] { a, b, c }.Select(s => s.gameObject.activeSelf));
		Assert.Equal("third", panel.TopBoxPrompt.text);
	}

	[Fact]
	public void OneTimeSkipsTheSecondTime()
	{
		var panel = Panel();
		// The first OneTime using key "t" leaves its object active.
		Assert.True(Make<OneTime>(o => o.TutorialKey = "t").gameObject.activeSelf);
		var go = Go();
		go.SetActive(false);
		Make<OneTime>(o => o.TutorialKey = "t", go);
		var next = Step(panel, "n");
		// The second OneTime with the same key is expected to destroy both this step and the step
		// that follows it.
		var step = Step(panel, "again", next, go);
		go.SetActive(true);
		var other = Make<WaitForMe>();
		// With ScriptToDisable set, OneTime keeps the object active but disables that script.
		Make<OneTime>(o => { o.TutorialKey = "t"; o.ScriptToDisable = other; }, other.gameObject);
		Frames(1);
		// Unity's overloaded equality makes destroyed components compare equal to null.
		Assert.True(step == null && next == null);
		Assert.False(other.enabled || !other.gameObject.activeSelf);
	}

	[Fact]
	public void WorkStepsActOnStepIn()
	{
		var panel = Panel();
		Ship();
		var vacuum = Go().AddComponent<RotatingGravity>();
		// The story starts with metalCollected at 5, so GiveMetal's 10 must bring the saved
		// progression file to 15.
		Go().AddComponent<Story>().Progression = new JSONObject { { "metalCollected", 5 } };
		Go().AddComponent<Navigation>();
		// The menu scene is registered so that the gun factory button's new action has a scene to
		// load.
		EngineHost.RegisterScene(Navigation.N_Menu, () => { });
		var target = Prefab("target");
		var gunFactory = Go().AddComponent<Button>();
		// This old listener renames the button, so a name that stays empty shows that OverrideEGP
		// replaced the listener.
		gunFactory.onClick.AddListener(() => gunFactory.name = "old");

		var s = Step(panel, "work", Step(panel, "next"));
		var g = s.gameObject;
		s.StepOutOnCondition = true;
		g.AddComponent<ActivateObject>().Target = target;
		g.AddComponent<DeactivateVacuumer>();
		g.AddComponent<GiveMetal>().HowMuch = 10;
		var egp = Make<OverrideEGP>(w => { w.RetryButton = Go(); w.BackButton = Go(); w.GunFactoryButton = gunFactory; }, g);
		Make<WaitTime>(w => { w.TimeToWait = 1; w.SendStepOutVerified = true; }, g);
		s.NextStep.gameObject.AddComponent<ActivateVacuumer>();
		g.SetActive(true);
		Assert.True(target.activeSelf);
		Assert.False(vacuum.enabled || egp.RetryButton.activeSelf || egp.BackButton.activeSelf);
		Assert.Contains("15", File.ReadAllText(Story.ProgressionFile));
		// WaitTime waits 1 second, so after 25 frames the step must still be active and after 6
		// more it has stepped out. The next step's ActivateVacuumer then re-enables the vacuum.
		Frames(25);
		Assert.True(g.activeSelf);
		Frames(6);
		Assert.True(vacuum.enabled && !g.activeSelf);
		gunFactory.onClick.Invoke();
		Assert.True(Navigation.LoadWeaponsOnMenuLoad && gunFactory.name == "");
	}

	[Fact]
	public void StandaloneInputReadsTheAxes()
	{
		// The input type is fetched by name from AInput's assembly rather than referenced
		// directly.
		var pc = (AInput)Go().AddComponent(typeof(AInput).Assembly.GetType("Assets.Input.StandaloneInput"));
		Input.SetAxis("Horizontal", -1);
		Input.SetAxis("Vertical", 0.5f);
		// Acceleration is expected to stay (1,0,0) whatever the axes read, while AxisX and AxisY
		// mirror them.
		Assert.Equal(new Vector3(1, 0, 0), pc.Acceleration);
		Assert.Equal(new[] { -1f, 0.5f }, new[] { pc.AxisX, pc.AxisY });
	}

	[Fact]
	public void VacuumPullsWhileConnectedAndTilted()
	{
		GameMode.Target = GameMode.TargetGroups.Touch;
		var ship = Ship();
		Go().AddComponent<AutoInput>();
		var g = Make<RotatingGravity>(r => r.Threshold = 0.3f);
		g.VacuumStrength = 2;
		// Sets the x tilt, advances one frame and reads back the vacuum's x force.
		Func<float, float> pull = tilt => { Input.acceleration = new Vector3(tilt, 0, 0); Frames(1); return g.VaccumForce.x; };

		// With a threshold of 0.3, a tilt of -0.2 is too small and +0.8 points the wrong way, so
		// only -0.8 pulls, with strength 2.
		Assert.Equal(0f, pull(-0.2f));
		Assert.Equal(0f, pull(0.8f));
		Assert.Equal(-2f, pull(-0.8f));
		Frames(60);
		// After 60 more frames of holding the tilt, the pull has doubled from -2 to -4.
		Assert.Equal(-4f, g.VaccumForce.x);
		ship.NoReloadZone();
		Assert.Equal(0f, pull(-0.8f));

		ship.ResetReloadZone();
		g.ResetAndLockRotation();
		// A locked rotation stops the pull even at full tilt. Once unlocked, the Selection target
		// mode pulls with no tilt at all.
		Assert.Equal(0f, pull(-0.8f));
		g.UnlockRotation();
		GameMode.Target = GameMode.TargetGroups.Selection;
		Assert.Equal(-2f, pull(0));
	}

	[Fact]
	public void ShakeKeepsTheStrongestThenRests()
	{
		var cam = Make<ScreenShake>(s => { s.ShakeFactor = 1; s.ShakeDuration = 0.1f; }, Cam().gameObject).transform;
		var rest = cam.position;
		Frames(1);
		// Two shakes of 2 and 0.5 overlap. The peak offset must exceed 1 but stay within 2, so the
		// stronger one wins; two frames later the camera is back exactly at rest.
		ScreenShake.Shake(2);
		ScreenShake.Instance.SetShake(0.5f, 1);
		float most = 0;
		for (int i = 0; i < 15; i++, Frames(1))
			most = Mathf.Max(most, (cam.position - rest).magnitude);
		Assert.InRange(most, 1.01f, 2f);
		Frames(2);
		Assert.Equal(rest, cam.position);
	}

	[Fact]
	public void SmokePopsOnTopThenFades()
	{
		var smoke = Make<Smoke>(s =>
		{
			s.Sprite = s.gameObject.AddComponent<SpriteRenderer>();
			s.LifeTime = 2;
			s.FadeTimeInSeconds = 1;
		}, Go().AddComponent<Rigidbody2D>().gameObject);
		// After Pop, the smoke takes sorting order 100, and the shared index is expected to read
		// 1.
		Smoke.orderIndex = 100;
		Frames(1);
		smoke.Pop();
		Assert.Equal(new[] { 100, 1 }, new[] { smoke.Sprite.sortingOrder, Smoke.orderIndex });
		Frames(15);
		Assert.Equal(0.15f, smoke.Sprite.color.a, 3);
	}

	[Fact]
	public void HitFlashesActiveSprites()
	{
		var go = Go();
		var hits = Make<TakeHits>(h => h.HitPointsFactor = 5, go);
		var normal = new Material();
		var sprite = Make<SpriteRenderer>(r => r.material = normal, go);
		var child = Go().AddComponent<SpriteRenderer>();
		child.transform.parent = go.transform;
		var flashing = Make<Flashing>(f => f.FlashingMaterial = new Material(), go);
		Frames(1);
		// A hit swaps the flashing material onto every sprite, children included, and two frames
		// later the normal material is back. On an inactive object a hit leaves the sprite
		// unchanged.
		hits.Touched(1);
		Assert.Same(flashing.FlashingMaterial, child.material);
		Frames(2);
		Assert.Same(normal, child.material);
		go.SetActive(false);
		hits.Touched(1);
		Assert.Same(normal, sprite.material);
	}

	[Fact]
	public void ExplosionsScatterInTheBox()
	{
		var go = Go();
		go.transform.position = new Vector3(10, 0, 0);
		var box = Make<BoxCollider2D>(b => b.size = new Vector2(4, 2), go);
		Make<MultiExplosions>(m => { m.Explosions = new[] { Prefab("boom") }; m.ExplosionBox = box; m.ExplosionsDuration = 1; m.NumberOfExplosions = 4; }, go);
		Frames(32);
		// The box is 4 by 2 around x 10, so all 4 explosions must land within 2 of x 10 and within
		// 1 of y 0.
		Assert.Equal(4, Clones("boom").Count(t => Mathf.Abs(t.position.x - 10) <= 2 && Mathf.Abs(t.position.y) <= 1));
	}

	[Fact]
	public void LaserTriggersAndShellsExplode()
	{
		var trigger = Go().AddComponent<DestroyTrigger>();
		trigger.gameObject.AddComponent<BoxCollider2D>();
		int hits = 0;
		trigger.OnCriticalHit += () => hits++;
		foreach (var tag in new[] { "laser", "Untagged" })
			new GameObject { tag = tag }.AddComponent<BoxCollider2D>().gameObject.AddComponent<Rigidbody2D>();
		var flash = Prefab("flash");
		var shells = new[] { Make<TriggerExplode>(t => t.FlashExplode = flash), Make<TriggerExplode>(t => t.FlashExplode = flash) };
		Object.Destroy(shells[0].gameObject);
		Frames(1);
		Assert.Equal(1, hits);
		// After Application.Quit, destroying the second shell spawns no flash, so only the first
		// shell's clone exists.
		Application.Quit();
		Object.Destroy(shells[1].gameObject);
		Frames(1);
		Assert.Single(Clones("flash"));
	}

	[Fact]
	public void BackgroundAndRowShowSprites()
	{
		// The selector is expected to pick the sprite whose name matches LevelBackgroundTexture.
		WallSelector.LevelBackgroundTexture = "b";
		var images = new[] { Go().AddComponent<Image>(), Go().AddComponent<Image>(), Go().AddComponent<Image>() };
		Make<BackgroundSelector>(s => { s.LevelBackground = images[0]; s.LevelTextures = new[] { Sp("a"), Sp("b") }; });
		Frames(1);
		Assert.Equal("b", images[0].sprite.name);

		var row = Make<ImageRow>(r => r.ImageContainers = images);
		// Two sprites for three containers leave the third with no sprite and hidden. Passing true
		// hides every container.
		row.SetImages(new[] { Sp("1"), Sp("2") }, false);
		Assert.Equal(new[] { "1", "2", null }, images.Select(i => i.sprite ? i.sprite.name : null));
		Assert.Equal(new[] { true, true, false }, images.Select(i => i.gameObject.activeSelf));
		row.SetImages(row.sprites, true);
		Assert.DoesNotContain(images, i => i.gameObject.activeSelf);
	}

	[Fact]
	public void MenusSelectPauseImitateWait()
	{
		var events = Go().AddComponent<EventSystem>();
		var first = Go();
		var panel = Make<NavigationPanel>(n => { n.FirstSelected = first; n.SecondSelected = Go(); });
		Assert.Same(first, events.currentSelectedGameObject);
		panel.gameObject.SetActive(false);
		first.SetActive(false);
		panel.gameObject.SetActive(true);
		// When FirstSelected is inactive at enable time, the panel selects SecondSelected instead.
		Assert.Same(panel.SecondSelected, events.currentSelectedGameObject);

		var pause = Make<PauseMenu>(p => { p.PausePanel = Go().AddComponent<RectTransform>(); p.MainPanel = Go().AddComponent<RectTransform>(); });
		var other = Go().AddComponent<Toggle>();
		other.isOn = true;
		var mine = Go().AddComponent<Toggle>();
		var imitator = Make<ToggleImitator>(t => t.OtherToggle = other, mine.gameObject);
		other.onValueChanged.AddListener(on => imitator.OnOtherToggleSelected());
		imitator.OnOtherToggleSelected();
		Assert.True(mine.isOn);
		var hide = Go().AddComponent<Deactivate>();
		Frames(1);
		// Deactivate hides its own object within one frame, and the pause panel starts hidden.
		Assert.False(pause.PausePanel.gameObject.activeSelf || hide.gameObject.activeSelf);
		pause.SendMessage("Pause");
		Assert.True(pause.PausePanel.gameObject.activeSelf && !pause.MainPanel.gameObject.activeSelf && Time.timeScale == 0);
		pause.SendMessage("Resume");
		Assert.True(pause.MainPanel.gameObject.activeSelf && !pause.PausePanel.gameObject.activeSelf && Time.timeScale == 1);
		other.isOn = false;
		// The imitator follows the other toggle through the listener added above, so turning the
		// other toggle off turns this one off.
		Assert.False(mine.isOn);

		var wait = Go().AddComponent<WaitForMe>();
		wait.IAmReady += () => wait.name += "!";
		wait.Ready();
		wait.Ready();
		// Ready fires IAmReady only once, so calling it twice appends a single "!".
		Assert.Equal("!", wait.name);
	}

	[Fact]
	public void ScreenPlacementAndVariables()
	{
		var cam = Cam();
		var go = Go();
		go.transform.position = new Vector3(0, 0, 5);
		var placed = Make<RelScreenPosition>(r => { r.RelWidth = 1; r.RelHeight = 0.5f; }, go);
		var label = Go().AddComponent<Text>();
		var target = Make<TakeHits>(h => h.HitPointsFactor = 3);
		target.gameObject.AddComponent<ShipTests.Probe>();
		Make<ShowVariable>(v => { v.Target = target.gameObject; v.Format = "{0} {1} {2}"; v.VariableNames = new[] { "Missing", "HitPoints", "enabled" }; }, label.gameObject);
		Frames(1);
		// An unknown variable name formats as empty, leaving " 3 True".
		Assert.Equal(" 3 True", label.text);
		Assert.Equal(new Vector2(1, 5), new Vector2(go.transform.position.y, go.transform.position.z));
		// The camera sits at x 3 and the object 5 units in front of it, so RelWidth 1 is expected
		// at 3 + 5 × 1280 / 720. With OnUpdate set, the position follows when the camera moves to
		// x 4.
		Assert.Equal(3 + 5 * 1280f / 720, go.transform.position.x, 3);
		cam.transform.position = new Vector3(4, 1, -10);
		placed.OnUpdate = true;
		Frames(1);
		Assert.Equal(4 + 5 * 1280f / 720, go.transform.position.x, 3);
	}

	[Fact]
	public void MenuSlidesOrShowsAtOnce()
	{
		var canvas = Go().AddComponent<RectTransform>();
		var down = Go().AddComponent<RectTransform>();
		var menu = Make<MenuSimplePositioner>(m => { m.MenuCanvasTransform = canvas; m.AnimTime = 1; }, down.gameObject);
		Frames(1);
		// The menu starts off screen, with offsetMin at (-50, 720).
		Assert.Equal(new Vector2(-50, 720), down.offsetMin);

		menu.Show();
		Frames(14);
		// After 14 frames of the 1-second slide, the bottom edge is partway down. After 16 more
		// frames it has arrived, and ShowNow places it at 0 within one frame.
		Assert.InRange(down.offsetMin.y, 200f, 520f);
		Frames(16);
		Assert.Equal(new Vector2(-50, 0), down.offsetMax);
		menu.ShowNow();
		Frames(1);
		Assert.Equal(0f, down.offsetMin.y);
	}

	[Fact]
	public void StoreLinksAndEscapedMail()
	{
		var links = Go().AddComponent<ReviewsUrl>();
		Application.platform = RuntimePlatform.Android;
		GameMode.IsUnderground = true;
		links.RateOnStore();
		GameMode.IsUnderground = false;
		links.RateOnStore();
		Application.platform = RuntimePlatform.IPhonePlayer;
		links.RateOnStore();
		Application.platform = RuntimePlatform.LinuxPlayer;
		links.RateOnStore();
		links.ContactUs("fun & war");
		// Only the URL schemes are compared: Android with IsUnderground, plain Android, iPhone,
		// another platform, and finally the contact mail.
		Assert.Equal(new[] { "amzn", "market", "itms-apps", "https", "mailto" }, EngineHost.OpenedUrls.Select(u => u.Split(':')[0]));
		// The subject's space and the body's space and ampersand are percent-escaped as %20 and
		// %26.
		Assert.EndsWith("%20review&body=fun%20%26%20war", EngineHost.OpenedUrls[4]);
	}
}
