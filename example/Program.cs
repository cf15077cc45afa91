// The host's part of the game, as Unity plays it: builds each scene in code from the project's scripts,
// runs the frames, reads the player's input from standard input and tells what is on screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Assets.Common;
using Assets.Input;
using Assets.Props.Enemies.Jellyfish;
using Assets.Props.Player;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Dir = MenuSimplePositioner.MoveDirection;
using Type = Enemy.EnemiesTypes;

static class Program
{
	static readonly List<GameObject> Roots = new List<GameObject>();
	static RectTransform Canvas;
	static GameObject Scrap, Explosion;
	static bool Loaded;

	static void Main(string[] args)
	{
		// Invariant culture makes float.Parse in the touch and tilt commands, and the "0.##"
		// format in Show, always use '.' as the decimal mark, whatever the machine's locale.
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
		// The host gets a directory: the first command-line argument if one is given, otherwise a
		// new temporary subdirectory whose name starts with "game".
		EngineHost.Reset(args.Length > 0 ? args[0] : Directory.CreateTempSubdirectory("game").FullName);
		// GameMode.Target follows Application.platform until something sets it, so Android makes
		// it Touch and UseRotationReload true.
		Application.platform = RuntimePlatform.Android;
		// A fixed seed makes UnityEngine.Random give the same sequence on each run, so the same
		// commands give the same output.
		UnityEngine.Random.InitState(1);
		Register("init", Init);
		Register("main_menu", MainMenu);
		Register("game", () => Game(false));
		// The tutorial scene is registered under the name held in Navigation.N_Tutorial. It is
		// built like the game scene, with the tutorial's chain of steps added.
		Register(Navigation.N_Tutorial, () => Game(true));
		// Each foreach iteration has its own chapter variable, so each lambda builds its own
		// chapter and not only the last one.
		foreach (var chapter in new[] { "chapter1", "chapter9" })
			Register(chapter, () => Narration(chapter));
		// Setting Loaded here tells Frames that a scene has just arrived, so it runs an extra
		// frame before the next command is read.
		SceneManager.sceneLoaded += (scene, mode) =>
		{
			Console.WriteLine("-- scene " + scene.name);
			Loaded = true;
		};
		SceneManager.LoadScene("init");
		Frames(1);
		string line;
		// The loop ends when the game asks to quit or standard input runs out (ReadLine returns
		// null).
		while (!EngineHost.QuitRequested && (line = Console.ReadLine()) != null)
		{
			try
			{
				Command(line.Trim());
			}
			catch (Exception e)
			{
				// A failing command, such as an unknown key name or a malformed number, is logged,
				// and the loop goes on with the next line.
				Debug.LogException(e);
			}
		}
		// "-- quit" is printed only when the game asked to quit, not when input simply ended.
		if (EngineHost.QuitRequested)
			Console.WriteLine("-- quit");
		// The player closes the app: Unity writes PlayerPrefs.
		PlayerPrefs.Save();
	}

	// A scene's objects are all made, fields set, before any of them wakes up (as when Unity loads a scene).
	static void Register(string name, Action build)
	{
		// The builder runs when the scene loads. Obj leaves every root inactive and records it in
		// Roots, so no Awake or OnEnable runs until the whole scene is built and wired.
		EngineHost.RegisterScene(name, () =>
		{
			// Roots is cleared first so that only this scene's roots get activated.
			Roots.Clear();
			build();
			foreach (var root in Roots.ToArray())
				root.SetActive(true);
		});
	}

	static void Command(string line)
	{
		// Blank lines and lines starting with '#' are ignored and run no frame.
		if (line.Length == 0 || line[0] == '#')
			return;
		// For example, "touch 100 200" gives the word "touch" and the rest "100 200".
		var word = line.Split(' ')[0];
		var rest = line.Substring(word.Length).Trim();
		switch (word)
		{
			// This returns without the extra frame at the end of Command. Frames may still run
			// more than n frames if a scene loads.
			case "frames":
				Frames(int.Parse(rest));
				return;
			case "type":
				// Each character is the input string for exactly one frame: "type ab" runs two
				// frames, reading "a" and then "b". Leading and trailing spaces were already
				// trimmed away.
				foreach (var c in rest)
				{
					UnityEngine.Input.inputString = c.ToString();
					Frames(1);
				}
				return;
			case "key":
				// The key name is matched case-insensitively. An unknown name throws, and Main
				// logs it.
				UnityEngine.Input.SetKeyDown((KeyCode)Enum.Parse(typeof(KeyCode), rest, true));
				break;
			case "click":
				// A Toggle is checked before a Button. A toggle flips its isOn value, a button
				// invokes onClick, and an object with neither gets nothing beyond Find's message.
				var go = Find(rest);
				var toggle = go == null ? null : go.GetComponent<Toggle>();
				if (toggle != null)
					toggle.isOn = !toggle.isOn;
				else if (go != null && go.GetComponent<Button>() != null)
					go.GetComponent<Button>().onClick.Invoke();
				break;
			case "touch":
				var input = AutoInput.Input;
				// The coordinates are parsed before the null check, so a malformed pair throws
				// even when no input object exists.
				var xy = rest.Split(' ').Select(float.Parse).ToArray();
				if (input == null)
					break;
				var finger = new Finger { Index = 0 };
				var at = new Vector2(xy[0], xy[1]);
				// Finger 0 goes down and up at the same point. Both messages arrive before the
				// frame runs, and DontRequireReceiver keeps a missing handler from logging an
				// error.
				input.SendMessage("OnFingerDown", new FingerDownEvent { Selection = input.gameObject, Position = at, Finger = finger }, SendMessageOptions.DontRequireReceiver);
				input.SendMessage("OnFingerUp", new FingerUpEvent { Selection = input.gameObject, Position = at, Finger = finger }, SendMessageOptions.DontRequireReceiver);
				break;
			case "tilt":
				// Only the x axis is set, with y and z at zero. The value stays until the next
				// tilt command.
				UnityEngine.Input.acceleration = new Vector3(float.Parse(rest), 0, 0);
				break;
			case "send":
				// The last space splits the target from the message: "send Ship NoReloadZone"
				// finds "Ship" and sends it "NoReloadZone". With no space, the index is -1, the
				// name becomes "" and the whole rest is the message.
				var space = rest.LastIndexOf(' ');
				var target = Find(rest.Substring(0, Math.Max(space, 0)));
				if (target != null)
					target.SendMessage(rest.Substring(space + 1), SendMessageOptions.DontRequireReceiver);
				break;
			case "show":
				// Show only prints and runs no frame, so the state it reports is that of the last
				// frame.
				Console.WriteLine("scene " + SceneManager.GetActiveScene().name);
				// FindObjectsOfType returns only active objects, so inactive roots such as Prefabs
				// are not listed.
				foreach (var root in UnityEngine.Object.FindObjectsOfType<GameObject>().Where(g => g.transform.parent == null))
					Show(root.transform, 1);
				return;
			default:
				// Unknown words are echoed with "?" and run no frame.
				Console.WriteLine("? " + line);
				return;
		}
		// Input commands that break out of the switch get one frame, so their effect shows before
		// the next command.
		Frames(1);
	}

	// A scene just loaded gets its first frame (its scripts start) before the next command.
	static void Frames(int n)
	{
		// The loop keeps going past n while Loaded is set. Frames(1) with a scene loading during
		// its frame runs two frames, the second being the new scene's first.
		for (var i = 0; (i < n || Loaded) && !EngineHost.QuitRequested; i++)
		{
			// Loaded is cleared before each frame so that only a load during that frame extends
			// the loop.
			Loaded = false;
			EngineHost.Frame();
		}
	}

	static GameObject Find(string name)
	{
		// GameObject.Find sees only active objects, and accepts a path such as
		// "Canvas/HUD/FireButton".
		var go = GameObject.Find(name);
		if (go == null)
			Console.WriteLine("no active object " + name);
		return go;
	}

	// An object on screen: its name, position (UI: its offset in the canvas) and what it shows.
	static void Show(Transform t, int depth)
	{
		var p = Position(t);
		// An inactive object is skipped along with its whole subtree. Non-UI objects more than 20
		// units from the origin on either axis are also skipped, but UI elements are never dropped
		// for distance.
		if (!t.gameObject.activeSelf || (!(t is RectTransform) && (Math.Abs(p.x) > 20 || Math.Abs(p.y) > 20)))
			return;
		// The indent is two spaces per depth level. Adding 0.0 turns a rounded -0 into 0, so "-0"
		// is never printed. "0.##" prints at most two decimals, so 1.5 prints as "1.5".
		var shown = string.Format("{0}{1} ({2:0.##}, {3:0.##})", new string(' ', 2 * depth), t.name, Math.Round(p.x, 2) + 0.0, Math.Round(p.y, 2) + 0.0);
		var text = t.GetComponent<Text>();
		if (text != null && text.enabled)
			shown += " \"" + text.text.Replace("\n", " | ") + "\"";
		var toggle = t.GetComponent<Toggle>();
		if (toggle != null)
			shown += toggle.isOn ? " [on]" : " [off]";
		// An Image's sprite takes precedence over a SpriteRenderer's.
		var sprite = t.GetComponent<Image>() != null ? t.GetComponent<Image>().sprite : t.GetComponent<SpriteRenderer>() != null ? t.GetComponent<SpriteRenderer>().sprite : null;
		if (sprite != null)
			shown += " <" + sprite.name + ">";
		Console.WriteLine(shown);
		for (var i = 0; i < t.childCount; i++)
			Show(t.GetChild(i), depth + 1);
	}

	/// <summary>
	/// Position sums local positions up the parent chain, ignoring rotation and scale. The Muzzle
	/// at 0.6 under a ship at (-6.5, 0) gives (-5.9, 0).
	/// </summary>
	static Vector3 Position(Transform t)
	{
		var p = t.localPosition;
		var rect = t as RectTransform;
		if (rect != null)
			p += (Vector3)((rect.offsetMin + rect.offsetMax) / 2f);
		return t.parent == null ? p : Position(t.parent) + p;
	}

	// Building blocks: an object, a UI element, a label, a button, a blank sprite, a body with a box.
	static GameObject Obj(string name, UnityEngine.Object parent = null, float x = 0, float y = 0)
	{
		var go = new GameObject(name);
		if (parent != null)
			go.transform.SetParent(parent is GameObject ? ((GameObject)parent).transform : ((Component)parent).transform, false);
		else
		{
			// A root starts inactive and is recorded, so Register activates it only after the
			// scene is fully built. A child follows its parent's active state.
			go.SetActive(false);
			Roots.Add(go);
		}
		go.transform.localPosition = new Vector3(x, y, 0);
		return go;
	}

	static RectTransform Ui(string name, UnityEngine.Object parent)
	{
		var rect = Obj(name, parent).AddComponent<RectTransform>();
		// The anchors stretch over the whole parent with zero offsets, so the element fills its
		// parent.
		rect.anchorMin = rect.offsetMin = rect.offsetMax = Vector2.zero;
		rect.anchorMax = Vector2.one;
		return rect;
	}

	static Text Label(string name, UnityEngine.Object parent, string text = "")
	{
		var label = Ui(name, parent).gameObject.AddComponent<Text>();
		label.text = text;
		return label;
	}

	static GameObject Button(string name, UnityEngine.Object parent, UnityEngine.Events.UnityAction onClick)
	{
		var go = Ui(name, parent).gameObject;
		go.AddComponent<Image>();
		go.AddComponent<Button>().onClick.AddListener(onClick);
		return go;
	}

	static Sprite Blank(string name, int size = 8)
	{
		// The pivot is centred and there are 8 pixels per unit. A size of 8 gives a one-unit
		// sprite, and 24 gives a three-unit sprite.
		return Sprite.Create(new Texture2D(size, size) { name = name }, new Rect(0, 0, size, size), new Vector2(.5f, .5f), 8);
	}

	static GameObject Body(string name, UnityEngine.Object parent, float x, float y, float size)
	{
		var go = Obj(name, parent, x, y);
		go.AddComponent<Rigidbody2D>();
		var box = go.AddComponent<BoxCollider2D>();
		box.size = new Vector2(size, size);
		// A trigger box reports overlaps without pushing bodies apart. Callers such as the scrap
		// prefab turn it off again.
		box.isTrigger = true;
		return go;
	}

	static ShowVariable Watch(string name, UnityEngine.Object parent, GameObject target, string format, string variable)
	{
		// The label's ShowVariable reads the one named variable on target and writes it through
		// format, for example "Ammo {0}".
		var label = Label(name, parent).gameObject.AddComponent<ShowVariable>();
		label.Target = target;
		label.Format = format;
		label.VariableNames = new[] { variable };
		return label;
	}

	static void Init()
	{
		var audio = Obj("Audio");
		audio.AddComponent<AudioController>();
		var sound = Obj("SoundToggle", audio);
		var toggle = sound.AddComponent<Toggle>();
		// Each change of the toggle calls SetMute with the toggle's new value.
		toggle.onValueChanged.AddListener(sound.AddComponent<SoundToggle>().SetMute);
		// The splash's animation ends on an event that opens the menu.
		Obj("Navigation").AddComponent<Navigation>().Invoke("LoadMenu", 1f);
	}

	static void MainMenu()
	{
		Obj("EventSystem").AddComponent<EventSystem>();
		var nav = Obj("Navigation").AddComponent<Navigation>();
		var story = Obj("Story").AddComponent<InMenuStory>();
		Obj("Cheats").AddComponent<MainMenuCheats>();
		Obj("EquippedWeapons").AddComponent<EquippedWeaponPanel>();
		var selector = Obj("MenuSelector").AddComponent<MenuSelector>();
		// Canvas must be set before any Panel call, because Panel reads it as MenuCanvasTransform.
		Canvas = Ui("Canvas", null);
		Watch("MetalLabel", Canvas, story.gameObject, "Metal {0}", "MetalAvailable");
		var main = Ui("MainMenu", Canvas);
		var play = Button("PlayButton", main, nav.Play);
		Button("TutorialButton", main, nav.LoadTutorial);
		Button("GunFactoryButton", main, selector.ShowGunFactory);
		Button("QuitButton", main, selector.AskQuit);

		var levels = Label("LevelSelectionPanel", Canvas);
		var panel = levels.gameObject.AddComponent<LevelSelectionPanel>();
		panel.Text = levels;
		// The level panel starts hidden. The wall selectors hold a reference to it.
		levels.gameObject.SetActive(false);
		foreach (var name in new[] { "MAIN WALL" })
		{
			var wall = Ui(name, main).gameObject.AddComponent<WallSelector>();
			wall.LevelSelectionPanel = panel;
			wall.LevelBackground = new Texture2D(8, 8) { name = name };
			wall.WallImage = wall.gameObject.AddComponent<Image>();
			wall.CompletionGauge = Obj("Completion", wall).AddComponent<Image>();
			wall.LeToggle = wall.gameObject.AddComponent<Toggle>();
			// The toggle's new value is ignored; any change calls OnSelectionChanged.
			wall.LeToggle.onValueChanged.AddListener(on => wall.OnSelectionChanged());
		}

		// The factory starts hidden. Inside it, Upgrades starts visible and Weapons starts hidden.
		var factory = Panel("GunFactory", Canvas, Dir.Down, false);
		var menu = factory.gameObject.AddComponent<GunFactoryMenu>();
		menu.UpgradesMenu = Panel("Upgrades", factory, Dir.Left, true);
		menu.WeaponsMenu = Panel("Weapons", factory, Dir.Right, false);
		var tab = Button("UpgradesTab", factory, () => menu.GoToUpgradesMenu(false));
		Button("WeaponsTab", factory, () => menu.GoToWeaponsMenu(false));
		Button("BackButton", factory, selector.ShowMainMenu);
		// Each iteration has its own item, so each button buys its own item.
		foreach (var item in new[] { "Damage", "Ammo", "Armor" })
			Button("Buy " + item, menu.UpgradesMenu, () => story.Buy(item));
		foreach (var item in new[] { "VULCAIN_GUN", "TIMEFREEZE", "JAMMER" })
			Button("Buy " + item, menu.WeaponsMenu, () => story.Buy(item));

		var box = Ui("QuitBox", Canvas).gameObject.AddComponent<ConfirmBox>();
		box.Question = Label("Question", box);
		Button("YesButton", box, box.Confirm);
		Button("NoButton", box, box.Refuse);
		// The quit box starts hidden, with its Yes and No buttons wired to Confirm and Refuse.
		box.gameObject.SetActive(false);

		// All of the selector's references are set here, before Register activates the scene.
		selector.GunFactory = factory;
		selector.GunFacMenu = menu;
		selector.ConfirmBox = box;
		selector.Navigation = nav;
		selector.GunFacDefaultNavigationItem = tab;
		selector.MainMenuDefaultNavigationItem = play;
	}

	static MenuSimplePositioner Panel(string name, UnityEngine.Object parent, Dir move, bool visible)
	{
		var panel = Ui(name, parent).gameObject.AddComponent<MenuSimplePositioner>();
		panel.MoveAnimation = move;
		panel.IsVisible = visible;
		panel.MenuCanvasTransform = Canvas;
		panel.AnimTime = .5f;
		return panel;
	}

	static void Game(bool tutorial)
	{
		var cam = Obj("Main Camera");
		// The MainCamera tag lets Camera.main find this camera, which SpaceShip uses to turn a
		// touch into a world y value.
		cam.tag = "MainCamera";
		cam.transform.position = new Vector3(0, 0, -10);
		cam.AddComponent<Camera>();
		var shake = cam.AddComponent<ScreenShake>();
		shake.ShakeFactor = .1f;
		shake.ShakeDuration = .3f;
		var nav = Obj("Navigation").AddComponent<Navigation>();
		var story = Obj("Story").AddComponent<InGameStory>();
		Obj("Input").AddComponent<AutoInput>();
		Obj("Gravity").AddComponent<RotatingGravity>().Threshold = .3f;
		var recycler = Obj("Recycler").AddComponent<Recycler>();
		recycler.MaxAmmo = 20;
		recycler.VacuumStrength = 30;

		// Prefabs: ordinary objects kept under an inactive parent.
		var prefabs = Obj("Prefabs");
		// Obj has already left Prefabs inactive. Taking it out of Roots keeps it inactive, so the
		// prefabs under it never wake and serve only as templates.
		Roots.Remove(prefabs);
		var scrap = Body("Scrap", prefabs, 0, 0, .4f).AddComponent<AmmoGarbage>();
		// The scrap is a solid body rather than a trigger, so it lands on the Ground box instead
		// of falling through.
		scrap.GetComponent<BoxCollider2D>().isTrigger = false;
		scrap.GetComponent<Rigidbody2D>().drag = 2;
		scrap.NbAmmo = 3;
		scrap.NbMetalFragment = 5;
		scrap.gameObject.AddComponent<SpriteRenderer>().sprite = Blank("scrap");
		var bullet = Body("Bullet", prefabs, 0, 0, .3f).AddComponent<Bullet>();
		bullet.tag = "laser";
		bullet.Damage = 1;
		bullet.Speed = 15;
		var explosion = Obj("Explosion", prefabs);
		explosion.AddComponent<SpriteRenderer>().sprite = Blank("explosion");
		Obj("BulletPool").AddComponent<BulletPool>().Prefabs = new[] { bullet.gameObject };

		// Canvas now points at this scene's canvas, replacing the menu's canvas.
		Canvas = Ui("Canvas", null);
		var hud = Ui("HUD", Canvas);
		var wallBase = Obj("Base", null, -8, 0);
		var wallBox = wallBase.AddComponent<BoxCollider2D>();
		wallBox.size = new Vector2(1, 10);
		wallBox.isTrigger = true;
		var wall = Obj("Wall", wallBase);
		var damage = wall.AddComponent<WallDamage>();
		damage.DamageSprites = Enumerable.Range(0, 4).Select(i => Blank("wall " + i)).ToArray();
		wall.AddComponent<SpriteRenderer>().sprite = damage.DamageSprites[0];
		// The zone's local position (1, -3) under the base at (-8, 0) puts its centre at (-7, -3),
		// with extents (1, 2). A ship at x -6.5 is within 0.5 on x, so it connects only while y is
		// between -5 and -1.
		var zone = Obj("ReloadZone", wallBase, 1, -3).AddComponent<BoxCollider2D>();
		zone.size = new Vector2(2, 4);
		zone.isTrigger = true;
		// The ground along the bottom of the screen, where scraps land.
		Obj("Ground", null, 0, -5.5f).AddComponent<BoxCollider2D>().size = new Vector2(40, 1);
		var mainBase = wallBase.AddComponent<MainBase>();
		mainBase.WallDamage = damage;
		mainBase.MainBaseLabel = Label("BaseLabel", hud);
		mainBase.MainBaseChangesLabel = Label("BaseChangesLabel", hud);
		mainBase.PlayerConnectedVisual = Obj("ConnectedLight", hud).AddComponent<Toggle>();
		mainBase.WhenIsItBad = 50;

		// AGarbage only recycles on contact with an object tagged "Player".
		var ship = Body("Ship", null, -6.5f, 0, 1);
		ship.tag = "Player";
		var spaceShip = ship.AddComponent<SpaceShip>();
		spaceShip.Sprite = Obj("Sprite", ship);
		spaceShip.Sprite.AddComponent<SpriteRenderer>().sprite = Blank("ship");
		spaceShip.Muzzle = Obj("Muzzle", ship.transform, .6f, 0).transform;
		spaceShip.Speed = 6;
		spaceShip.ReloadZone = zone;
		// SpaceShip finds its gun and abilities with GetComponentsInChildren, which includes
		// components on the ship itself. Each one's Start sets Rounds from MaxRounds.
		var gun = ship.AddComponent<VulcainGun>();
		gun.Type = ABigGun.BigGunType.VULCAIN_GUN;
		gun.MaxRounds = 3;
		gun.BulletPrefab = bullet.gameObject;
		gun.BulletsPerBurst = 5;
		gun.TimeBetweenBullets = .1f;
		var freeze = ship.AddComponent<SuperFreeze>();
		freeze.Type = ASpecialAbility.SpecialAbilities.TIMEFREEZE;
		freeze.MaxRounds = 2;
		freeze.Duration = 5;
		freeze.SlowFactor = 3;
		var jammer = ship.AddComponent<Jammer>();
		jammer.Type = ASpecialAbility.SpecialAbilities.JAMMER;
		jammer.MaxRounds = 2;

		// The waves: a spawner for each enemy the story names, between the two bounds.
		var low = Obj("SpawnLowerBound", null, 9.5f, -4);
		var up = Obj("SpawnUpperBound", null, 9.5f, 4);
		var waves = Obj("EnemiesSpawn").AddComponent<YAMGEnemiesSpawn>();
		// These must be set before any Enemy call, because Enemy gives them to each
		// ExplodingPiecesEnemy.
		Scrap = scrap.gameObject;
		Explosion = explosion;
		var rhino = Enemy<Rhino>("Rhino", prefabs, Type.Rhino, 3, 1, 10);
		rhino.NbTouchedBeforHighSpeed = 2;
		rhino.HighSpeedFactor = 1.5f;
		rhino.HeadRenderer = Obj("Head", rhino).AddComponent<SpriteRenderer>();
		var jelly = Enemy<JellyFish>("Jellyfish", prefabs, Type.Jellyfish, 2, .8f, 8);
		jelly.VisibleDuration = 2;
		jelly.InvisibleDuration = 1;
		jelly.Lights = Obj("Lights", jelly);
		var shark = Enemy<GhostShark>("GhostShark", prefabs, Type.GhostShark, 3, 1, 10);
		shark.TeleportSpeed = 8;
		var spider = Enemy<SpiderMama>("SpiderMama", prefabs, Type.SpiderMama, 4, .7f, 15);
		spider.BabiesMaxRadius = 1.5f;
		spider.BabiesCenter = spider.transform;
		spider.CriticalExplosion = Body("CriticalExplosion", prefabs, 0, 0, 2);
		spider.CriticalExplosion.AddComponent<CriticalExplosion>().ScreenTravelTimeFactor = .5f;
		// Each baby is an enemy placed under the spider at y +0.5 or y -0.5.
		spider.Babies = new[] { .5f, -.5f }.Select(y =>
		{
			var baby = Enemy<SpiderBaby>("SpiderBaby", spider, Type.SpiderBaby, 1, 1.2f, 3);
			baby.transform.localPosition = new Vector3(0, y, 0);
			baby.DeploySpeed = 3;
			return baby.gameObject;
		}).ToArray();
		var weakSpot = Obj("WeakSpot", spider, -.5f, 0);
		weakSpot.AddComponent<BoxCollider2D>().size = new Vector2(.2f, .2f);
		weakSpot.AddComponent<DestroyTrigger>();
		var boss = Enemy<BigShell>("BigShell", prefabs, Type.BigShell, 30, .5f, 30);
		boss.Animator = boss.GetComponent<Animator>();
		boss.VerticalSpeedFactor = .5f;
		boss.AttackSpeedFactor = 1;
		boss.CanAttack = true;
		boss.SpecificBehaviourDuration = 10;
		// The string matches the name of the rhino spawner created below.
		boss.EnemiesToSpawn = new[] { "rhino" };
		boss.Muzzle = Obj("Muzzle", boss, -1.5f, 0).transform;
		var shot = Enemy<ExplodingPiecesEnemy>("BossBullet", prefabs, Type.BossBullet, 1, 2, 5);
		// This overrides the two pieces that Enemy set.
		shot.NumberOfPieces = 0;
		boss.BulletPrefab = shot.gameObject;
		boss.TimeBetweenTwoShots = 1;
		boss.TimeWhileProtected = 3;
		boss.Shots = 3;
		boss.Shield = Obj("Shield", boss);
		boss.Shield.SetActive(false);
		boss.BigBoom = Obj("BigBoom", prefabs).AddComponent<MultiExplosions>();
		boss.BigBoom.Explosions = new[] { explosion };
		boss.BigBoom.ExplosionsDuration = 1.5f;
		boss.BigBoom.NumberOfExplosions = 4;
		var blast = Obj("Blast", boss, -1, -1).AddComponent<BossBlast>();
		blast.gameObject.AddComponent<SpriteRenderer>().sprite = Blank("blast");
		blast.gameObject.AddComponent<Animator>();
		blast.DamageOnHit = 20;
		blast.WarmupTime = 1;
		blast.Muzzle = blast.transform;
		blast.BlastPrefab = explosion;
		Spawner<Spawn>("rhino", rhino, low, up);
		Spawner<NarvalSpawner>("narval", Enemy<Narval>("Narval", prefabs, Type.Narval, 2, 1.3f, 8), low, up);
		Spawner<ToktokSpawner>("toktok", Enemy<ExplodingPiecesEnemy>("Toktok", prefabs, Type.Toktok, 1, 1.5f, 5), low, up).MinSpacePct = .1f;
		Spawner<Spawn>("jellyfish", jelly, low, up);
		Spawner<SpiderMamaSpawner>("spidermama", spider, low, up);
		Spawner<Spawn>("ghostshark", shark, low, up);
		Spawner<Spawn>("bigshell", boss, low, up);

		var bonus = Obj("BonusGiver").AddComponent<ActionBonusGiver>();
		bonus.BonusTextPrefab = Label("BonusText", prefabs).gameObject;
		bonus.BonusPrefab = scrap.gameObject;
		bonus.TextParent = hud;
		bonus.ScrapsPoolSize = 10;
		bonus.InstancesPerSecond = 5;
		var gauge = Obj("BossGauge").AddComponent<BossGaugeUpdater>();
		gauge.Gauge = Ui("Gauge", hud).gameObject;
		gauge.Fill = Obj("Fill", gauge.Gauge).AddComponent<Image>();
		// The boss gauge starts hidden.
		gauge.Gauge.SetActive(false);

		Watch("AmmoLabel", hud, recycler.gameObject, "Ammo {0}", "Ammo");
		Watch("MetalLabel", hud, story.gameObject, "Metal {0}", "MetalAvailable");
		Button("FireButton", hud, spaceShip.Fire);
		Button("BigGunButton", hud, gun.Fire);
		Button("FreezeButton", hud, freeze.Use);
		Button("JammerButton", hud, jammer.Use);
		var pause = Obj("PauseMenu").AddComponent<PauseMenu>();
		pause.MainPanel = hud;
		pause.PausePanel = Ui("PausePanel", Canvas);
		// Pause and Resume are reached by name through SendMessage.
		Button("PauseButton", hud, () => pause.SendMessage("Pause"));
		Button("ResumeButton", pause.PausePanel, () => pause.SendMessage("Resume"));
		Button("LeaveButton", pause.PausePanel, nav.LoadMenu);

		var talk = Ui("TutorialPanel", Canvas).gameObject.AddComponent<TutorialPanel>();
		talk.TopBoxCharacterIcon = Obj("TopIcon", talk).AddComponent<Image>();
		talk.TopBoxPrompt = Label("TopPrompt", talk);
		talk.CenterBoxCharacterIcon = Obj("CenterIcon", talk).AddComponent<Image>();
		talk.CenterBoxPrompt = Label("CenterPrompt", talk);
		talk.GirlSprite = Blank("girl");
		talk.BigMacSprite = Blank("bigmac");
		talk.AchievementSprite = Blank("achievement");
		var end = Ui("EndPanel", Canvas).gameObject;
		Button("MenuButton", end, nav.LoadMenu);
		end.SetActive(false);

		// The steps: in the game, the level's end; in "level0", the tutorial.
		var steps = Obj("Steps");
		TutorialStep last;
		if (!tutorial)
		{
			last = Step(steps, talk, "LevelEnd", "The waves are over.", null, true, true);
			last.gameObject.AddComponent<WaitForEnnemiesDead>();
			last.ActivateWhenSteppingIn = end;
			// In the game, only the end step runs, and it shows the end panel.
			last.gameObject.SetActive(true);
			return;
		}
		last = Step(steps, talk, "AllDead", "All enemies are down. Tutorial complete!", null, true, true);
		last.gameObject.AddComponent<WaitForEnnemiesDead>();
		last.gameObject.AddComponent<SetSpawnersLevel>().LevelName = "level1";
		last.ActivateWhenSteppingIn = end;
		// The tutorial chain runs Move, Fire, Connect, Recycle, Finish, Release and then AllDead.
		var release = Step(steps, talk, "Release", "Now destroy the remaining enemies!", last, false, false);
		release.gameObject.AddComponent<CheatSpawners>().How = CheatSpawners.CheatType.Uncheat;
		var wait = Step(steps, talk, "Finish", "Now destroy the remaining enemies!", release, false, true).gameObject.AddComponent<WaitTime>();
		wait.TimeToWait = 1;
		wait.SendStepOutVerified = true;
		var recycle = Step(steps, talk, "Recycle", "Tilt the phone left to vacuum the scraps into the base.", wait.GetComponent<TutorialStep>(), false, true);
		recycle.gameObject.AddComponent<WaitForScrapsRecycled>();
		var connect = Step(steps, talk, "Connect", "Go down to the base to connect.", recycle, false, true);
		connect.gameObject.AddComponent<WaitForConnectToBase>();
		var fire = Step(steps, talk, "Fire", "Press FIRE to shoot the enemies.", connect, false, true);
		fire.gameObject.AddComponent<WaitForCannonFire>();
		var move = Step(steps, talk, "Move", "Touch the screen to move the cannon.", fire, false, true);
		move.gameObject.AddComponent<WaitForCannonMove>();
		// The first step sets the cheat on the spawners and, when enabled, sets the spawners'
		// level to the tutorial. Release later removes the cheat, and AllDead sets the level to
		// "level1".
		move.gameObject.AddComponent<CheatSpawners>().How = CheatSpawners.CheatType.Cheat;
		var level = move.gameObject.AddComponent<SetSpawnersLevel>();
		level.LevelName = Navigation.N_Tutorial;
		level.AtEnable = true;
		move.gameObject.SetActive(true);
	}

	static T Enemy<T>(string name, UnityEngine.Object parent, Type type, float hp, float speed, float hit) where T : Enemy
	{
		var go = Body(name, parent, 0, 0, 1);
		go.tag = "enemy";
		// Enemies derived from ABoss get a 24-pixel sprite (three units); all others get 8 pixels
		// (one unit). The collider is one unit either way.
		go.AddComponent<SpriteRenderer>().sprite = Blank(name, typeof(ABoss).IsAssignableFrom(typeof(T)) ? 24 : 8);
		go.AddComponent<Animator>();
		var enemy = go.AddComponent<T>();
		enemy.Type = type;
		enemy.HitPointsFactor = hp;
		enemy.ScreenTravelTimeFactor = speed;
		enemy.DamageDealtOnImpact = hit;
		// Exploding enemies get the shared scrap prefab, two pieces and the explosion.
		var pieces = enemy as ExplodingPiecesEnemy;
		if (pieces != null)
		{
			pieces.ScrapPrefab = Scrap;
			pieces.NumberOfPieces = 2;
			pieces.Explosion = Explosion;
		}
		return enemy;
	}

	static T Spawner<T>(string name, Component item, GameObject low, GameObject up) where T : Spawn
	{
		// Every spawner sits at (9.5, 0). Its item list holds two references to the same prefab.
		var spawner = Obj(name, null, 9.5f, 0).AddComponent<T>();
		spawner.LowerBound = low;
		spawner.UpperBound = up;
		spawner.Items = new[] { item.gameObject, item.gameObject };
		return spawner;
	}

	static TutorialStep Step(GameObject steps, TutorialPanel panel, string name, string text, TutorialStep next, bool inOnCondition, bool outOnCondition)
	{
		var go = Obj(name, steps);
		// Obj leaves children active, so each step is deactivated here and waits until its chain
		// reaches it.
		go.SetActive(false);
		var step = go.AddComponent<TutorialStep>();
		step.TutoPanel = panel;
		step.TextToSay = text;
		step.NextStep = next;
		step.StepInOnCondition = inOnCondition;
		step.StepOutOnCondition = outOnCondition;
		return step;
	}

	static void Narration(string chapter)
	{
		Obj("Navigation").AddComponent<Navigation>();
		// The narration canvas is not stored in Canvas. The slides fill it.
		var slides = Ui("Slides", Ui("Canvas", null)).gameObject;
		slides.AddComponent<Image>().sprite = Blank(chapter + " slide 1");
		var next = slides.AddComponent<NextImage>();
		next.NextSprites = new[] { Blank(chapter + " slide 2"), Blank(chapter + " slide 3") };
		// Each click calls Next, which moves through the two sprites that follow the first slide.
		slides.AddComponent<Button>().onClick.AddListener(next.Next);
	}
}
