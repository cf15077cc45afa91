/*
 * Runs the game's own scripts through the engine to check lifecycle timing: when Awake and Start
 * run, how coroutines count scaled time, how a hierarchy is instantiated, and when objects are
 * destroyed after an explosion or a wall hit. Objects built under the inactive prefab holder stay
 * dormant until they are reparented or copied, and each test moves time forward only through
 * explicit frames.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The stand-in engine running the game's own scripts.
/// </summary>
public class EngineTests : EngineTest
{
	private readonly GameObject _prefabs;

	/// <summary>
	/// The camera is tagged MainCamera so Camera.main can find it, and the holder is deactivated so
	/// everything parented under it is inactive in the hierarchy.
	/// </summary>
	public EngineTests()
	{
		var camera = new GameObject("camera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		_prefabs = new GameObject("prefabs");
		_prefabs.SetActive(false);
	}

	private GameObject Prefab(string name, GameObject parent = null)
	{
		var go = new GameObject(name);
		go.transform.parent = (parent ?? _prefabs).transform;
		return go;
	}

	/// <summary>
	/// HitPointsFactor 1 keeps these enemies weak enough that the Touched(10) calls below destroy
	/// them.
	/// </summary>
	private static T Enemy<T>(GameObject go) where T : Enemy
	{
		go.AddComponent<Rigidbody2D>();
		go.AddComponent<BoxCollider2D>();
		var enemy = go.AddComponent<T>();
		enemy.HitPointsFactor = 1;
		return enemy;
	}

	[Fact]
	public void AwakeOnActivationThenStartOnceBeforeTheFirstUpdate()
	{
		var go = Prefab("base");
		var mainBase = go.AddComponent<MainBase>();
		mainBase.RegenOverTime = -30;
		Assert.NotSame(mainBase, MainBase.Instance);

		// Leaving the inactive holder activates the object, so Awake sets Instance at once, while
		// FinalBaseHealth stays 0 because Start waits for the first frame.
		go.transform.parent = null;
		Assert.Same(mainBase, MainBase.Instance);
		Assert.Equal(0f, MainBase.FinalBaseHealth);

		// At -30 per second and 1/30 s per frame, each frame takes one point off, giving 99 and
		// then 98.
		EngineHost.Frame(1f / 30f);
		Assert.Equal(99f, MainBase.FinalBaseHealth, 3);
		EngineHost.Frame(1f / 30f);
		Assert.Equal(98f, MainBase.FinalBaseHealth, 3);
	}

	[Fact]
	public void CoroutineWaitsForScaledSeconds()
	{
		var go = new GameObject("smoke");
		go.AddComponent<Rigidbody2D>();
		var smoke = go.AddComponent<Smoke>();
		smoke.Sprite = go.AddComponent<SpriteRenderer>();
		smoke.LifeTime = 0.5f;
		smoke.FadeTimeInSeconds = 1;
		Time.timeScale = 0.5f;

		// At timeScale 0.5, 29 frames are about 0.48 scaled seconds and 31 are about 0.52, so the
		// two checks bracket the 0.5 s LifeTime counted in scaled time.
		smoke.Pop();
		Frames(29, 1f / 30f);
		Assert.True(go.activeSelf);
		Frames(2, 1f / 30f);
		Assert.False(go.activeSelf);
	}

	[Fact]
	public void InstantiatedSpiderMamaSpawnsItsOwnBabies()
	{
		var mama = Prefab("spidermama");
		var spider = Enemy<SpiderMama>(mama);
		Prefab("trigger", mama).AddComponent<DestroyTrigger>();
		spider.BabiesCenter = Prefab("center", mama).transform;
		spider.BabiesMaxRadius = 1;
		spider.Babies = new GameObject[2];
		for (int i = 0; i < 2; i++)
		{
			spider.Babies[i] = Prefab("baby", mama);
			Enemy<SpiderBaby>(spider.Babies[i]);
		}

		// Instantiate copies the whole hierarchy and points the copy's Babies and BabiesCenter at
		// its own children.
		var copy = Object.Instantiate(spider);
		Assert.NotSame(spider.Babies[0], copy.Babies[0]);
		Assert.Same(copy.transform, copy.Babies[0].transform.parent);
		Assert.Same(copy.transform, copy.BabiesCenter.parent);
		EngineHost.Frame();
		Assert.False(copy.Babies[1].activeSelf);

		// After the kill the copy is gone and its babies are detached and active, while the
		// original's babies still hang under the prefab.
		copy.Touched(10);
		EngineHost.Frame();
		Assert.True(copy == null);
		Assert.True(copy.Babies[1].activeInHierarchy);
		Assert.Null(copy.Babies[1].transform.parent);
		Assert.Same(mama.transform, spider.Babies[1].transform.parent);
	}

	[Fact]
	public void BigEnemyDiesOnlyOnceItsExplosionIsDestroyed()
	{
		var boom = Prefab("boom").AddComponent<MultiExplosions>();
		boom.Explosions = new[] { Prefab("explosion") };
		boom.ExplosionsDuration = 0.5f;
		boom.NumberOfExplosions = 2;
		var big = Enemy<BigEnemy>(new GameObject("bigenemy"));
		big.BigBoom = boom;
		big.ScrapPrefab = Prefab("scrap");
		big.NumberOfPieces = 2;
		EngineHost.Frame();

		big.Touched(10);
		// ExplosionsDuration 0.5 s is 15 frames at 1/30 s, so the enemy is still alive after 12
		// frames and destroyed by 20.
		Frames(12, 1f / 30f);
		Assert.True(big != null);
		Frames(8, 1f / 30f);
		Assert.True(big == null);
	}

	[Fact]
	public void EnemyReachingTheWallTriggersAHitOnMainBase()
	{
		var wall = new GameObject("wall");
		wall.AddComponent<BoxCollider2D>();
		wall.AddComponent<SpriteRenderer>();
		var damage = wall.AddComponent<WallDamage>();
		damage.DamageSprites = new Sprite[5];
		wall.AddComponent<MainBase>().WallDamage = damage;
		var go = new GameObject("rhino");
		go.tag = "enemy";
		go.transform.position = new Vector3(3, 0, 0);
		var enemy = Enemy<ExplodingPiecesEnemy>(go);
		enemy.ScreenTravelTimeFactor = 5;
		enemy.DamageDealtOnImpact = 10;

		// Starting at x = 3, the enemy has not reached the wall after 5 frames; by 15 it has hit,
		// taken DamageDealtOnImpact 10 off 100 and been destroyed.
		Frames(5, 1f / 30f);
		Assert.Equal(100f, MainBase.FinalBaseHealth);
		Frames(10, 1f / 30f);
		Assert.Equal(90f, MainBase.FinalBaseHealth);
		Assert.True(enemy == null);
	}
}
