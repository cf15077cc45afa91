/*
 * Exercises the campaign layer: medals from the wall's final health, the next level, buying and
 * saving, the story file, cheat codes, progression backups, the scene route through narration
 * chapters, the menu's Escape handling, version and target features, wall selection and tutorial
 * arrows. Components are built on inactive objects, their fields set, and then activated, so they
 * start as if placed in a scene. Scenes are builder delegates given to EngineHost.RegisterScene
 * and opened with SceneManager.LoadScene. Shared static state such as LevelSelector.SelectedLevel,
 * MainBase.FinalBaseHealth and GameMode is set by the tests before the code that reads it runs.
 */
using System;
using System.IO;
using System.Linq;
using Assets.Common;
using Assets.Props.Init;
using Boomlagoon.JSON;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using C = LevelSelector.Completion;

public class CampaignTests : EngineTest
{
	/// <summary>
	/// xUnit creates a new instance for each test, so every test starts with the Normal version and
	/// the Touch target; the feature tests overwrite both afterwards.
	/// </summary>
	public CampaignTests()
	{
		GameMode.Version = GameMode.Versions.Normal;
		GameMode.Target = GameMode.TargetGroups.Touch;
	}

	/// <summary>
	/// An inactive object lets Add and Make attach components and fill their fields before they
	/// come into play.
	/// </summary>
	static GameObject Off(string name)
	{
		var go = new GameObject(name);
		go.SetActive(false);
		return go;
	}

	/// <summary>
	/// The set delegate may be omitted, and then the component is returned as AddComponent made it.
	/// </summary>
	static T Add<T>(GameObject go, Action<T> set = null) where T : Component
	{
		var c = go.AddComponent<T>();
		if (set != null)
			set(c);
		return c;
	}

	// Fields are set before Awake, as a scene sets them.
	static T Make<T>(Action<T> set = null) where T : Component
	{
		// The object is named after the component type, for example "InMenuStory" or
		// "MenuSelector".
		var go = Off(typeof(T).Name);
		var c = Add(go, set);
		go.SetActive(true);
		return c;
	}

	/// <summary>
	/// Runs one EngineHost frame after activation, so the story is past its first frame before a
	/// test queries or changes it.
	/// </summary>
	static InMenuStory Menu()
	{
		var story = Make<InMenuStory>();
		EngineHost.Frame();
		return story;
	}

	/// <summary>
	/// Every scene load in these tests goes through here, so each load is followed by Frames(2)
	/// before any assertion.
	/// </summary>
	static void Load(string scene)
	{
		SceneManager.LoadScene(scene);
		Frames(2);
	}

	/// <summary>
	/// Sends one character per frame through Input.inputString. For example, "deb" gives three
	/// frames that see "d", "e" and "b" in turn.
	/// </summary>
	static void Type(string keys)
	{
		foreach (var key in keys)
		{
			Input.inputString = key.ToString();
			EngineHost.Frame();
		}
	}

	/// <summary>
	/// Marks Escape as pressed and runs one frame, so each call is one separate key press.
	/// </summary>
	static void Escape()
	{
		Input.SetKeyDown(KeyCode.Escape);
		EngineHost.Frame();
	}

	/// <summary>
	/// Finds a level record by its levelfile and returns its completion, for example Medal(story,
	/// "level1").
	/// </summary>
	static C Medal(Story story, string levelfile)
	{
		return story.LevelCompletion(story.FindLevel(levelfile));
	}

	/// <summary>
	/// The EventSystem is made first. The three panels share one canvas: factory becomes the menu's
	/// GunFactory, while upgrades and weapons go to the GunFactoryMenu. The ConfirmBox stays
	/// inactive and gets a Text as its Question.
	/// </summary>
	static MenuSelector BuildMenu()
	{
		Make<EventSystem>();
		var menu = Make<MenuSelector>(); // as in the menu scene, it starts before its panels
		var canvas = Make<RectTransform>();
		// Each call adds a new panel with its own RectTransform. The panel is placed against the
		// shared canvas and animates for 0.1.
		Func<MenuSimplePositioner> panel = () => Make<MenuSimplePositioner>(p => { Add<RectTransform>(p.gameObject); p.MenuCanvasTransform = canvas; p.AnimTime = 0.1f; });
		var factory = panel();
		var upgrades = panel();
		var weapons = panel();
		var gunFac = Make<GunFactoryMenu>(g => { g.UpgradesMenu = upgrades; g.WeaponsMenu = weapons; });
		var boxGo = Off("ConfirmBox");
		var box = Add<ConfirmBox>(boxGo, b => b.Question = Add<Text>(boxGo));
		var nav = Make<Navigation>();
		menu.GunFactory = factory; menu.GunFacMenu = gunFac; menu.ConfirmBox = box; menu.Navigation = nav;
		return menu;
	}

	[Fact]
	public void NextLevelNeedsAMedalOnTheRequiredOne()
	{
		// With the default story, level1 without a medal gives no next level. A bronze gives
		// level2, and going back to INCOMPLETE takes it away again. After level4 the test expects
		// no next level either.
		var story = Menu();
		LevelSelector.SelectedLevel = "level1";
		Assert.Null(story.FindNextLevel());
		story.CheatCurrentLevelCompletion(C.BRONZE);
		Assert.Equal("level2", story.FindNextLevel()["levelfile"].Str);
		story.CheatCurrentLevelCompletion(C.INCOMPLETE);
		Assert.Null(story.FindNextLevel());
		LevelSelector.SelectedLevel = "level4";
		Assert.Null(story.FindNextLevel());
	}

	/// <summary>
	/// Sets the wall's final health first. The spawner and the in-game story then run for two
	/// frames, after which both are destroyed and one more frame passes.
	/// </summary>
	static void PlayLevelOne(float wallHealth)
	{
		MainBase.FinalBaseHealth = wallHealth;
		LevelSelector.SelectedLevel = "level1";
		var spawn = Make<YAMGEnemiesSpawn>();
		var story = Make<InGameStory>();
		Frames(2);
		UnityEngine.Object.Destroy(spawn.gameObject);
		UnityEngine.Object.Destroy(story.gameObject);
		EngineHost.Frame();
	}

	[Fact]
	public void EndOfTheWavesKeepsTheBestMedalSelectsTheNextLevelAndSaves()
	{
		// The first run ends with 95 health, which is a gold medal. The second run ends with 40
		// health, and it must not lower that gold medal.
		PlayLevelOne(95f);
		Assert.Equal("level2", LevelSelector.SelectedLevel);
		PlayLevelOne(40f);
		Assert.Equal(C.GOLD, Medal(Menu(), "level1"));
	}

	[Fact]
	public void BuyingPaysEachPriceUntilMaxLevel()
	{
		// Worked prices: with 1000 metal, the first VULCAIN_GUN costs 400, which leaves 600. The
		// next level costs 800, so that purchase fails and nothing is spent. With exactly 800, it
		// succeeds, leaves 0 metal and reaches the maximum level. The saved file then holds
		// bg_vulcain 2 and metalCollected 0.
		var story = Menu();
		story.MetalAvailable = 1000;
		Assert.True(story.Buy("VULCAIN_GUN"));
		Assert.Equal(600, story.MetalAvailable);
		Assert.Equal(800, story.FindPriceForItem("VULCAIN_GUN"));
		Assert.False(story.Buy("VULCAIN_GUN"));
		Assert.Equal(600, story.MetalAvailable);
		story.MetalAvailable = 800;
		Assert.True(story.Buy("VULCAIN_GUN"));
		Assert.True(story.IsMaxLevel("VULCAIN_GUN"));
		Assert.False(story.Buy("VULCAIN_GUN"));
		var saved = JSONObject.Parse(File.ReadAllText(Story.ProgressionFile));
		Assert.Equal(2, saved["bg_vulcain"].Number);
		Assert.Equal(0, saved["metalCollected"].Number);
	}

	[Theory]
	[InlineData(95f, C.GOLD)]
	[InlineData(90f, C.SILVER)]
	[InlineData(50f, C.BRONZE)]
	[InlineData(0f, C.INCOMPLETE)]
	public void MedalFollowsTheWallsHealth(float health, C medal)
	{
		// The medal thresholds checked are: 95 gives gold, 90 silver, 50 bronze and 0 INCOMPLETE.
		MainBase.FinalBaseHealth = health;
		Assert.Equal(medal, Story.MedalForLevel());
	}

	[Fact]
	public void AllLevelsAndAllGoldCountOnlyWallLevels()
	{
		// A silver medal on every wall counts as all levels complete, but gold is needed for
		// HasAllGold. level0 stays INCOMPLETE, so it is not one of the wall levels these checks
		// count.
		var story = Menu();
		Assert.False(story.HasCompletedAllLevels());
		story.CheatCurrentWallCompletion(C.SILVER);
		Assert.True(story.HasCompletedAllLevels());
		Assert.True(story.HasCompletedAllOriginalWalls());
		Assert.False(story.HasAllGold());
		story.CheatCurrentWallCompletion(C.GOLD);
		Assert.True(story.HasAllGold());
		Assert.Equal(C.INCOMPLETE, Medal(story, "level0"));
	}

	[Fact]
	public void StoryFileWinsOverTheDefaultUnlessInDebug()
	{
		// A story.json in persistentDataPath replaces the default story, so only "custom" is
		// found. In debug mode, ReadStoryFile brings back the default story, where VULCAIN_GUN
		// costs 1.
		File.WriteAllText(Application.persistentDataPath + "/story.json",
			"{\"challenges\": [{\"id\": \"c1\", \"levelfile\": \"custom\"}], \"player\": {\"bigGuns\": [], \"specialAbilities\": [], \"upgrades\": {}}}");
		var story = Menu();
		Assert.NotNull(story.FindLevel("custom"));
		Assert.Null(story.FindLevel("level1"));
		GameMode.IsDebugMode = true;
		story.ReadStoryFile();
		Assert.Null(story.FindLevel("custom"));
		Assert.Equal(1, story.FindPriceForItem("VULCAIN_GUN"));
	}

	[Fact]
	public void CheatCodesTypedInTheMenu()
	{
		// "dexbug" is a mistyped code. "deb" and "ug" are split by a frame of 1.5, so the test
		// expects neither to turn on debug mode, while "levelgold" gives level1 a gold medal.
		EngineHost.RegisterScene("main_menu", () => { Make<InMenuStory>(); Make<MainMenuCheats>(); });
		Load("main_menu");
		Type("dexbug");
		Type("deb");
		EngineHost.Frame(1.5f);
		Type("ug");
		Assert.False(GameMode.IsDebugMode);
		Type("levelgold");
		EngineHost.Frame();
		Assert.Equal(C.GOLD, Medal(InMenuStory.Instance, "level1"));
	}

	[Fact]
	public void RestoringTheBackupBringsBackTheProgression()
	{
		// The progression is saved with 500 metal and backed up, then JAMMER is bought. Restoring
		// the backup uses it up, brings back the 500 metal and locks JAMMER again.
		EngineHost.RegisterScene("main_menu", () => Make<InMenuStory>());
		Load("main_menu");
		InMenuStory.Instance.MetalAvailable = 500;
		InMenuStory.Instance.Save();
		MainMenuCheats.BackupProgression();
		Assert.True(InMenuStory.Instance.Buy("JAMMER"));
		MainMenuCheats.FromBackup();
		Frames(2);
		Assert.False(MainMenuCheats.HasBackup());
		Assert.Equal(500, InMenuStory.Instance.MetalAvailable);
		Assert.False(InMenuStory.Instance.IsUnlocked(InMenuStory.Instance.FindItemNamed("JAMMER")));
	}

	// A game scene whose waves are over at once.
	static void Won()
	{
		Make<YAMGEnemiesSpawn>();
		Make<InGameStory>();
		// The Navigation lets the tests call Navigation.Instance to leave the scene.
		Make<Navigation>();
	}

	[Fact]
	public void BackToTheMenuDetoursOnceThroughTheNarration()
	{
		// The first pass through level1 goes through the chapter1 narration. The second pass must
		// go straight to main_menu, since the narration has been seen.
		EngineHost.RegisterScene("game", Won);
		EngineHost.RegisterScene("main_menu", () => { });
		EngineHost.RegisterScene("chapter1", () => { });
		LevelSelector.SelectedLevel = "level1";
		for (var pass = 0; pass < 2; pass++)
		{
			Load("game");
			Navigation.Instance.LoadMenu();
			EngineHost.Frame();
			Assert.Equal(pass == 0 ? "chapter1" : "main_menu", SceneManager.GetActiveScene().name);
		}
	}

	[Fact]
	public void NarrationFollowsTheLevelsEndNotItsStart()
	{
		// In the "left" scene the waves never end, so leaving it goes straight to main_menu and
		// does not mark chapter1 as seen.
		EngineHost.RegisterScene("left", () => { Make<InGameStory>(); Make<Navigation>(); });
		EngineHost.RegisterScene("game", Won);
		EngineHost.RegisterScene("main_menu", () => { });
		EngineHost.RegisterScene("chapter9", () => { });
		LevelSelector.SelectedLevel = "level1";
		Load("left");
		Navigation.Instance.LoadMenu();
		EngineHost.Frame();
		Assert.Equal("main_menu", SceneManager.GetActiveScene().name);
		var story = Menu();
		Assert.False(story.HasSeenNarration("chapter1"));

		foreach (var level in new[] { "level1", "level3", "level4" })
		{
			LevelSelector.SelectedLevel = level;
			story.CheatCurrentLevelCompletion(C.BRONZE);
		}
		// With bronze on levels 1, 3 and 4, and level2 ended at 60 health, the narration shown is
		// chapter9. The narration follows the medals at the end of the level.
		LevelSelector.SelectedLevel = "level2";
		MainBase.FinalBaseHealth = 60;
		Load("game");
		Navigation.Instance.LoadMenu();
		EngineHost.Frame();
		Assert.Equal("chapter9", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void NarrationSlidesEndInTheWeaponsPanel()
	{
		// Two 1x1 slides are used. Two Next calls show the second slide, and a third Next ends the
		// narration. That returns to main_menu with the factory and weapons panels shown and the
		// upgrades panel hidden.
		var slides = new[] { Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), Vector2.zero), Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), Vector2.zero) };
		EngineHost.RegisterScene("game", Won);
		EngineHost.RegisterScene("chapter1", () => { Make<Navigation>(); Make<NextImage>(n => n.NextSprites = slides); });
		EngineHost.RegisterScene("main_menu", () => BuildMenu());
		LevelSelector.SelectedLevel = "level1";
		Load("game");
		Navigation.Instance.LoadWeapons();
		Frames(2);
		var image = UnityEngine.Object.FindObjectOfType<NextImage>();
		image.Next();
		image.Next();
		Assert.Same(slides[1], image.GetComponent<Image>().sprite);
		image.Next();
		Frames(2);
		var gunFac = MenuSelector.Instance.GunFacMenu;
		Assert.Equal("main_menu", SceneManager.GetActiveScene().name);
		Assert.True(MenuSelector.Instance.GunFactory.IsVisible);
		Assert.True(gunFac.WeaponsMenu.IsVisible);
		Assert.False(gunFac.UpgradesMenu.IsVisible);
	}

	[Fact]
	public void EscapeClosesTheBoxThenTheFactoryThenAsksToQuit()
	{
		// The Escape presses follow a set order. The first closes the gun factory, the second
		// opens the quit question, and the third closes it. Confirming a closed box does not quit,
		// but AskQuit followed by Confirm does.
		var menu = BuildMenu();
		EngineHost.Frame();
		menu.ShowGunFactory();
		Escape();
		Assert.False(menu.GunFactory.IsVisible);
		Escape();
		Assert.True(menu.ConfirmBox.gameObject.activeSelf);
		Assert.Equal("Leave the battlefield?", menu.ConfirmBox.Question.text);
		Escape();
		Assert.False(menu.ConfirmBox.gameObject.activeSelf);
		menu.ConfirmBox.Confirm();
		Assert.False(EngineHost.QuitRequested);
		menu.AskQuit();
		menu.ConfirmBox.Confirm();
		Assert.True(EngineHost.QuitRequested);
	}

	[Fact]
	public void VersionFeatureRemovesItsButtonAndTargetFeatureTints()
	{
		// With the LightTelnero2016 version, button b deactivates itself when activated.
		// Navigation from a then skips over b to c.
		GameMode.Version = GameMode.Versions.LightTelnero2016;
		GameMode.Target = GameMode.TargetGroups.Selection;
		var a = Make<Button>();
		var c = Make<Button>();
		var go = Off("b");
		var b = Add<Button>(go, x => x.navigation = new UnityEngine.UI.Navigation { selectOnRight = c });
		Add<SpecificVersionFeature>(go, f => { f.IfVersionIsIn = new[] { GameMode.Versions.LightTelnero2016 }; f.WhatToDo = SpecificFeature.Actions.Deactivate; });
		a.navigation = new UnityEngine.UI.Navigation { selectOnRight = b };
		go.SetActive(true);
		Assert.False(go.activeSelf);
		Assert.Same(c, a.navigation.selectOnRight);

		// TintTransitionFeature sets ColorTint only when its IfTargetIs matches GameMode.Target,
		// which is Selection here. A Touch feature leaves the transition at None.
		Func<GameMode.TargetGroups, Button> tinted = target =>
		{
			var t = Off("t");
			var button = Add<Button>(t, x => x.transition = Selectable.Transition.None);
			Add<TintTransitionFeature>(t, f => { f.IfTargetIs = target; f.WhatToDo = SpecificFeature.Actions.SpecificAction; });
			t.SetActive(true);
			return button;
		};
		Assert.Equal(Selectable.Transition.ColorTint, tinted(GameMode.TargetGroups.Selection).transition);
		Assert.Equal(Selectable.Transition.None, tinted(GameMode.TargetGroups.Touch).transition);
	}

	[Fact]
	public void AubonneVersionUnlocksEverythingOnce()
	{
		GameMode.Version = GameMode.Versions.LightAubonne2016;
		// The Aubonne version gives level4 a bronze medal, unlocks JAMMER, makes Armor free and
		// equips VULCAIN_GUN. After LockAll and a reload, level4 must be INCOMPLETE, so the unlock
		// does not happen again.
		EngineHost.RegisterScene("init", () => { Make<InMenuStory>(); Make<EquippedWeaponPanel>(); Make<SpecificVersionProgression>(); });
		Load("init");
		Frames(2);
		var story = InMenuStory.Instance;
		Assert.Equal(C.BRONZE, Medal(story, "level4"));
		Assert.True(story.IsUnlocked(story.FindItemNamed("JAMMER")));
		Assert.Equal(0, story.FindPriceForItem("Armor"));
		Assert.Equal(ABigGun.BigGunType.VULCAIN_GUN, EquippedWeaponPanel.EquippedBigGun);
		story.LockAll();
		MainMenuCheats.ReloadScene();
		Frames(3);
		Assert.Equal(C.INCOMPLETE, Medal(InMenuStory.Instance, "level4"));
	}

	[Fact]
	public void SelectingAWallStoresItAndShowsItsMedals()
	{
		// level1 has gold and "DOCKS" is the stored wall, so Init leaves this wall's toggle off.
		// Turning the toggle on stores the wall's name and scene, then shows the panel listing
		// each day's medal.
		var story = Menu();
		LevelSelector.SelectedLevel = "level1";
		story.CheatCurrentLevelCompletion(C.GOLD);
		WallSelector.SelectedWall = "DOCKS";
		var panelGo = Off("panel");
		var panel = Add<LevelSelectionPanel>(panelGo, p => p.Text = Add<Text>(panelGo));
		var toggle = Make<Toggle>();
		var wall = Make<WallSelector>(w => { w.name = "MAIN WALL"; w.LeToggle = toggle; w.LevelSelectionPanel = panel; w.Scene = "game"; w.LevelBackground = new Texture2D(1, 1) { name = "main" }; });
		toggle.onValueChanged.AddListener(on => wall.OnSelectionChanged());
		wall.Init();
		Assert.False(toggle.isOn);
		toggle.isOn = true;
		Assert.Equal("MAIN WALL", WallSelector.SelectedWall);
		Assert.Equal("game", WallSelector.SelectedScene);
		Assert.True(panelGo.activeSelf);
		Assert.StartsWith("MAIN WALL\nDay 1: GOLD\nDay 2: INCOMPLETE", panel.Text.text);

		// BackgroundSelector is expected to pick the sprite whose name matches the "main"
		// background texture, which is sprites[1].
		var sprites = new[] { "docks", "main" }.Select(n => { var s = Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), Vector2.zero); s.name = n; return s; }).ToArray();
		var background = Make<BackgroundSelector>(s => { s.LevelTextures = sprites; s.LevelBackground = Add<Image>(s.gameObject); });
		EngineHost.Frame();
		Assert.Same(sprites[1], background.LevelBackground.sprite);
	}

	[Fact]
	public void BackArrowAppearsAfterTheFirstPurchase()
	{
		// The arrow's back button starts hidden. After JAMMER is bought with 1000 metal, the
		// button is shown, the image is enabled and Appear is triggered once. A click on the
		// button hides the image.
		var story = Menu();
		var button = Make<Button>();
		var go = Off("arrow");
		var image = Add<Image>(go);
		var animator = Add<Animator>(go);
		Add<GunFacBackButtonArrow>(go, a => { a.Story = story; a.BackButton = button; });
		go.SetActive(true);
		EngineHost.Frame();
		Assert.False(button.gameObject.activeSelf);
		story.MetalAvailable = 1000;
		story.Buy("JAMMER");
		story.Buy("JAMMER");
		Assert.True(button.gameObject.activeSelf);
		Assert.True(image.enabled);
		Assert.Equal(new[] { "Appear" }, animator.Triggers);
		button.onClick.Invoke();
		Assert.False(image.enabled);
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void StoryLoadShowsArrowAndRequirementOnlyWhenUnlocked(bool unlocked)
	{
		// When unlocked, a progression file with GOLD on mainwall1 is written before the story
		// loads. The arrow and the requirement are built before Menu, so they see that load.
		if (unlocked)
			File.WriteAllText(Story.ProgressionFile, "{\"metalCollected\": 0, \"bg_vulcain\": 0, \"mainwall1\": \"GOLD\"}");
		var arrow = Make<WeaponUnlockedArrow>(a => a.TutorialKey = "VULCAIN_GUN");
		var required = Make<RequireLevelsCompleted>(r => r.RequiredLevelIds = new[] { "mainwall1" });
		Menu();
		Assert.Equal(unlocked, arrow.gameObject.activeSelf);
		Assert.Equal(unlocked, required.gameObject.activeSelf);
		Assert.Equal(unlocked ? 1 : 0, PlayerPrefs.GetInt("VULCAIN_GUN"));
	}
}
