/*
 * Plays level waves through the game scene's spawn director, story, tutorial wait step and
 * enemies. Play writes story.json with single quotes turned into double quotes, selects level lvA,
 * and puts the director, InGameStory, WaitForEnnemiesDead and a StepProbe on one object. Spawners
 * are named after enemy types and hold prefabs kept under an inactive root. StepProbe counts the
 * StepInVerified messages that mark the end of a level. Spawned enemies are read back as children
 * of their spawner.
 */
using System.Globalization;
using System.IO;
using System.Linq;
using Assets.Props.Enemies.GreenCell;
using UnityEngine;
using Xunit;

// The level's waves through the game scene's spawners, tutorial steps and enemies.
public class WavesTests : EngineTest
{
	public class StepProbe : MonoBehaviour
	{
		/// <summary>
		/// Incremented by the StepInVerified message, which is received by method name.
		/// </summary>
		public int Verified;

		void StepInVerified()
		{
			Verified++;
		}
	}

	private readonly GameObject _prefabs;

	public WavesTests()
	{
		_prefabs = new GameObject("prefabs");
		_prefabs.SetActive(false);
		var cam = new GameObject("camera");
		cam.tag = "MainCamera";
		cam.transform.position = new Vector3(0, 0, -10);
		cam.AddComponent<Camera>();
		// The travel time is static and shared, so it is restored before each test.
		Enemy.MoskitoTravelTime = Enemy.OriginalMoskitoTravelTime;
	}

	private GameObject Prefab<T>(float speedFactor = 0) where T : ExplodingPiecesEnemy
	{
		var p = new GameObject("enemy");
		p.transform.parent = _prefabs.transform;
		p.AddComponent<Rigidbody2D>();
		p.AddComponent<Animator>();
		var e = p.AddComponent<T>();
		e.HitPointsFactor = 1;
		// Defaults to 0; the green cell test passes 5.
		e.ScreenTravelTimeFactor = speedFactor;
		return p;
	}

	private static T Spawner<T>(string name, params GameObject[] items) where T : Spawn
	{
		var s = new GameObject(name).AddComponent<T>();
		s.LowerBound = new GameObject("low");
		// The bounds lie at y -4 and y 4, so Lanes maps y to 0 through 1; for example, y -3.2
		// gives (−3.2 + 4) / 8 = 0.1.
		s.LowerBound.transform.position = new Vector3(8, -4, 0);
		s.UpperBound = new GameObject("up");
		s.UpperBound.transform.position = new Vector3(8, 4, 0);
		s.Items = items;
		return s;
	}

	private static string Wave(string enemy, int level, int quantity, float start, float end)
	{
		// Doubled braces are literal braces, and invariant culture keeps decimals such as 1.5
		// written with a dot.
		return string.Format(CultureInfo.InvariantCulture, "{{'enemy':'{0}','level':{1},'quantity':{2},'start':{3},'end':{4}}}", enemy, level, quantity, start, end);
	}

	private static string Level(string file, params string[] waves)
	{
		return "{'id':'" + file + "','levelfile':'" + file + "','waves':[" + string.Join(",", waves) + "]}";
	}

	// The game scene's director, story and a WaitForEnnemiesDead step, playing lvA.
	private StepProbe Play(params string[] levels)
	{
		File.WriteAllText(Path.Combine(DataPath, "story.json"), ("{'challenges':[" + string.Join(",", levels) + "],'player':{}}").Replace('\'', '"'));
		LevelSelector.SelectedLevel = "lvA";
		var game = new GameObject("game");
		game.AddComponent<YAMGEnemiesSpawn>();
		game.AddComponent<InGameStory>();
		game.AddComponent<WaitForEnnemiesDead>();
		return game.AddComponent<StepProbe>();
	}

	private static Enemy[] Enemies(Spawn s)
	{
		return s.GetComponentsInChildren<Enemy>(true);
	}

	private static int Active(Spawn s)
	{
		return Enemies(s).Count(e => e.gameObject.activeSelf);
	}

	private static float[] Lanes(Spawn s)
	{
		return Enemies(s).Select(e => (e.transform.position.y + 4) / 8).ToArray();
	}

	[Fact]
	public void WavesSpawnAtTheirTimesThroughTheNamedSpawnerOnly()
	{
		var rhinos = Spawner<Spawn>("Rhino", Prefab<ExplodingPiecesEnemy>(), Prefab<ExplodingPiecesEnemy>());
		var narvals = Spawner<Spawn>("narval", Prefab<ExplodingPiecesEnemy>());
		Play(Level("lvA", Wave("rhino", 1, 3, 1, 5)));

		// After 1.9 seconds, all 3 enemies exist at level 1 but none is active yet. The wave name
		// "rhino" reaches the spawner named "Rhino" and never the narval spawner.
		Frames(19, .1f);
		Assert.Equal(3, Enemies(rhinos).Length);
		Assert.All(Enemies(rhinos), e => Assert.Equal(1, e.Level));
		Assert.Empty(Enemies(narvals));
		Assert.Equal(0, Active(rhinos));
		for (var n = 1; n <= 3; n++)
		{
			// The enemies go active about 2.1, 3.1 and 4.1 seconds in, one per second.
			Frames(n == 1 ? 2 : 10, .1f);
			Assert.Equal(n, Active(rhinos));
		}
	}

	[Fact]
	public void SpawnersPlaceEnemiesByTheirRules()
	{
		var narvals = Spawner<NarvalSpawner>("narval", Prefab<ExplodingPiecesEnemy>());
		var toktoks = Spawner<ToktokSpawner>("toktok", Prefab<ExplodingPiecesEnemy>());
		toktoks.MinSpacePct = .3f;
		var spiders = Spawner<SpiderMamaSpawner>("spidermama", Prefab<ExplodingPiecesEnemy>());
		Play(Level("lvA", Wave("narval", 0, 8, 0, 9), Wave("toktok", 0, 12, 0, 9), Wave("spidermama", 0, 20, 0, 9)));
		Frames(1);

		// Narvals alternate in pairs between lanes 0.1 and 0.9.
		Assert.Equal(new[] { .1, .1, .9, .9, .1, .1, .9, .9 }, Lanes(narvals).Select(v => System.Math.Round(v, 3)));
		// A leading 0 is prepended, so even the first toktok must sit at least 0.3 from the
		// bottom.
		var toktok = new[] { 0f }.Concat(Lanes(toktoks)).ToArray();
		for (var i = 1; i < toktok.Length; i++)
		{
			Assert.True(Mathf.Abs(toktok[i] - toktok[i - 1]) >= .3f - 1e-4f);
		}
		Assert.All(Lanes(spiders), v => Assert.InRange(v, .25f - 1e-4f, .75f + 1e-4f));

		// A minimum spacing of 2 cannot be met, so the next two toktoks are expected at lanes 0
		// and 1.
		toktoks.MinSpacePct = 2;
		toktoks.SpawnOne();
		toktoks.SpawnOne();
		Assert.Equal(new[] { 0.0, 1.0 }, Lanes(toktoks).TakeLast(2).Select(v => System.Math.Round(v, 3)).Order());
	}

	[Fact]
	public void GreenCellChildrenAreCountedAndTheLevelStillEnds()
	{
		var prefab = Prefab<GreenCell>(5);
		prefab.GetComponent<GreenCell>().DuplicateSteps = new[] { .5f };
		var cells = Spawner<GreenCellSpawner>("greencell", prefab);
		var probe = Play(Level("lvA", Wave("greencell", 0, 1, 0, .2f)));

		Frames(30, .1f);
		var all = cells.GetComponentsInChildren<GreenCell>(true);
		// With one DuplicateSteps entry, a single spawned cell becomes 3 cells. The level ends
		// only once all of them are dead.
		Assert.Equal(3, all.Length);
		Assert.All(all, c => Assert.True(c.gameObject.activeSelf));
		all[0].Touched(all[0].HitPoints);
		all[1].Touched(all[1].HitPoints);
		Frames(2);
		Assert.Equal(0, probe.Verified);
		all[2].Touched(all[2].HitPoints);
		Frames(2);
		Assert.Equal(1, probe.Verified);
	}

	[Fact]
	public void StopAndResumePauseDelayedSpawns()
	{
		var rhinos = Spawner<Spawn>("rhino", Prefab<ExplodingPiecesEnemy>());
		Play(Level("lvA", Wave("rhino", 0, 1, 0, 4)));
		var step = new GameObject("step").AddComponent<StartOrStopSpawners>();

		Frames(10, .1f);
		step.WorkStepIn();
		// The step stops the spawns, so no enemy appears in the following 3 seconds.
		Frames(30, .1f);
		Assert.Equal(0, Active(rhinos));
		step.StartSpawns = true;
		step.WorkStepIn();
		// After the restart, the enemy is still absent at 0.8 seconds and present by 1.2 seconds.
		Frames(8, .1f);
		Assert.Equal(0, Active(rhinos));
		Frames(4, .1f);
		Assert.Equal(1, Active(rhinos));
	}

	[Fact]
	public void CancelAndKillSpawnsKillsWaitingAndLivingEnemiesAndBalancesTheCount()
	{
		var rhinos = Spawner<Spawn>("rhino", Prefab<ExplodingPiecesEnemy>());
		var probe = Play(Level("lvA", Wave("rhino", 0, 2, 0, 3)));
		var hold = new GameObject("hold").AddComponent<CheatSpawners>();
		hold.How = CheatSpawners.CheatType.Cheat;

		Frames(15, .1f);
		Assert.Equal(1, Active(rhinos));
		hold.WorkStepIn();
		// While the cheat holds the spawners, cancelling kills both the waiting and the living
		// rhinos without ending the level; uncheating then ends it.
		YAMGEnemiesSpawn.Instance.CancelAndKillSpawns();
		Frames(20, .1f);
		Assert.Empty(Enemies(rhinos));
		Assert.Equal(0, probe.Verified);
		hold.How = CheatSpawners.CheatType.Uncheat;
		hold.WorkStepIn();
		Frames(1);
		Assert.Equal(1, probe.Verified);
	}

	[Fact]
	public void SpawnsEmptyOnceAtTheEndOfTheWavesAndNotBeforeNorWhileHeld()
	{
		var rhinos = Spawner<Spawn>("rhino", Prefab<ExplodingPiecesEnemy>());
		var probe = Play(Level("lvA", Wave("rhino", 0, 2, 0, 1.5f)));
		var hold = new GameObject("hold").AddComponent<CheatSpawners>();
		hold.How = CheatSpawners.CheatType.Cheat;

		Frames(7, .1f);
		var enemies = Enemies(rhinos);
		Assert.Equal(1, Active(rhinos));
		enemies[0].Touched(enemies[0].HitPoints);
		Frames(2);
		Assert.Equal(0, probe.Verified);
		hold.WorkStepIn();
		// Both rhinos die, the second while the spawners are held, and the level ends only after
		// the Uncheat step.
		Frames(6, .1f);
		enemies[1].Touched(enemies[1].HitPoints);
		Frames(2);
		Assert.Equal(0, probe.Verified);
		hold.How = CheatSpawners.CheatType.Uncheat;
		hold.WorkStepIn();
		Frames(5);
		Assert.Equal(1, probe.Verified);
	}

	[Fact]
	public void SetSpawnersLevelSwitchesTheLevel()
	{
		var rhinos = Spawner<Spawn>("rhino", Prefab<ExplodingPiecesEnemy>());
		var narvals = Spawner<Spawn>("narval", Prefab<ExplodingPiecesEnemy>());
		var probe = Play(Level("lvA", Wave("rhino", 0, 2, 0, 3)), Level("lvB", Wave("narval", 0, 1, 0, 2)));
		var step = new GameObject("step").AddComponent<SetSpawnersLevel>();
		step.LevelName = "lvB";
		step.ReloadLevel = true;

		Frames(15, .1f);
		// With ReloadLevel set, switching to lvB clears the rhinos and spawns lvB's single narval,
		// whose death ends the level.
		step.WorkStepIn();
		Frames(1);
		Assert.Equal("lvB", LevelSelector.SelectedLevel);
		Assert.Empty(Enemies(rhinos));
		var narval = Assert.Single(Enemies(narvals));
		Frames(12, .1f);
		Assert.True(narval.gameObject.activeSelf);
		narval.Touched(narval.HitPoints);
		Frames(2);
		Assert.Equal(1, probe.Verified);
	}
}
