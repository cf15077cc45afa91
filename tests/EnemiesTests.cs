/*
 * Drives enemy, boss and wall scripts and checks them through velocities, Stats counts, animator
 * triggers and bools, and MainBase.FinalBaseHealth. The constructor resets the moskito travel time
 * and Stats. It then sets up an inactive prefab holder and a MainCamera that carries Camera,
 * ScreenShake and AudioController. The helpers build bodies, enemies, prefabs, the wall, and a
 * boss with its gauge and weapon. Boss<T> also leaves the gauge and weapon in fields for the test
 * that called it. Until steps frames until a condition holds and fails after 600 frames.
 */
using System.Linq;
using Assets.Props.Enemies.Jellyfish;
using Assets.Props.Player;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Enemies crossing to the wall, each kind's rule, the bosses and the wall.
public class EnemiesTests : EngineTest
{
	/// <summary>
	/// A marker put on the scrap prefab, so Dropped can count the clones by type.
	/// </summary>
	public class Scrap : MonoBehaviour
	{
	}

	/// <summary>
	/// Inactive holder for prefab templates. Objects parented under it stay out of play, while the
	/// clones made from them do not.
	/// </summary>
	readonly Transform _prefabs;
	GameObject _weapon;
	BossGaugeUpdater _gauge;
	/// <summary>
	/// The wall's damage looks. The tests expect the first at full health, the second at 40 and the
	/// third at 0.
	/// </summary>
	readonly Sprite[] _looks = { Look(1), Look(1), Look(1) };

	public EnemiesTests()
	{
		// The travel time is static, so it is restored here; otherwise a change in one test would
		// carry over into the next.
		Enemy.MoskitoTravelTime = Enemy.OriginalMoskitoTravelTime;
		Stats.Instance.Init();
		var holder = new GameObject("prefabs");
		holder.SetActive(false);
		_prefabs = holder.transform;
		var cam = Go("cam", 0, 0, "MainCamera");
		cam.AddComponent<Camera>();
		cam.AddComponent<ScreenShake>();
		cam.AddComponent<AudioController>();
	}

	static Sprite Look(int size)
	{
		// With 1 pixel per unit, a sprite of this size is size units wide. That makes Look(2) a
		// 2x2 body.
		return Sprite.Create(new Texture2D(size, size), new Rect(0, 0, size, size), new Vector2(.5f, .5f), 1);
	}

	// A body with a look and an animator, as enemies have.
	static GameObject Body(string name, float x, float y, float size)
	{
		var go = Go(name, x, y, "enemy", size);
		go.AddComponent<Animator>();
		go.AddComponent<SpriteRenderer>().sprite = Look((int)size);
		return go;
	}

	GameObject Prefab(string name, float size = 0)
	{
		// A size above 0 gives an enemy-like body with an animator and a sprite; otherwise a bare
		// object is made.
		var go = size > 0 ? Body(name, 0, 0, size) : Go(name, 0, 0);
		go.transform.parent = _prefabs;
		return go;
	}

	// An enemy dropping n scraps.
	void Scraps(ExplodingPiecesEnemy e, int n)
	{
		e.ScrapPrefab = Prefab("scrap");
		e.ScrapPrefab.AddComponent<Scrap>();
		e.NumberOfPieces = n;
	}

	static int Dropped()
	{
		return Object.FindObjectsOfType<Scrap>().Length;
	}

	/// <summary>
	/// Every foe starts as a 1x1 enemy body. speed defaults to 0, and the tests that check movement
	/// pass it.
	/// </summary>
	static T Foe<T>(float x, float y, float hp, float speed = 0) where T : Enemy
	{
		var e = Body(typeof(T).Name, x, y, 1).AddComponent<T>();
		e.HitPointsFactor = hp;
		e.ScreenTravelTimeFactor = speed;
		return e;
	}

	static Jammer Jammer()
	{
		// Allows one use, which is enough for the jam tests.
		var jammer = Go("jammer", 0, 0).AddComponent<Jammer>();
		jammer.MaxRounds = 1;
		return jammer;
	}

	static Vector2 Speed(Component c)
	{
		return c.GetComponent<Rigidbody2D>().velocity;
	}

	static int Kills(Enemy.EnemiesTypes type)
	{
		return Stats.Instance.GetKillCount(type, true);
	}

	/// <summary>
	/// Runs at most 600 frames, then asserts the condition, so a state that is never reached fails
	/// the test instead of looping.
	/// </summary>
	static void Until(System.Func<bool> done)
	{
		for (var i = 0; i < 600 && !done(); i++)
			EngineHost.Frame();
		Assert.True(done());
	}

	// The wall on the left edge, its labels and look.
	MainBase Wall()
	{
		// The wall sits at x -8 with a 1x10 collider, so foes moving left from the right reach it.
		var go = Go("wall", -8, 0);
		go.AddComponent<BoxCollider2D>().size = new Vector2(1, 10);
		go.AddComponent<SpriteRenderer>();
		var wall = go.AddComponent<MainBase>();
		wall.WallDamage = go.AddComponent<WallDamage>();
		wall.WallDamage.DamageSprites = _looks;
		wall.MainBaseLabel = Go("label", 0, 4).AddComponent<Text>();
		wall.MainBaseChangesLabel = Go("changes", 0, 3).AddComponent<Text>();
		return wall;
	}

	[Fact]
	public void EnemyReachingTheWallCostsTheBaseItsImpactDamage()
	{
		var wall = Wall();
		var destroyed = 0;
		wall.OnBaseDestroyed += () => destroyed++;
		var foe = Foe<ExplodingPiecesEnemy>(8, 0, 5, 4);
		foe.DamageDealtOnImpact = 60;
		Scraps(foe, 2);
		Frames(2);
		// -7.11 is four times the -1.778 that a factor of 1 gives in the rhino and critical
		// explosion checks.
		Assert.Equal(-7.11f, Speed(foe).x, 2);
		Assert.Same(_looks[0], wall.GetComponent<SpriteRenderer>().sprite);

		// A hit of 60 on the wall leaves 40, shown as "40%" and "-60" with the second look. There
		// are no scraps and no kill, but the 60 counts as wall damage.
		Until(() => foe == null);
		Assert.Equal(40, MainBase.FinalBaseHealth);
		Assert.Equal("40%", wall.MainBaseLabel.text);
		Assert.Equal("-60", wall.MainBaseChangesLabel.text);
		Assert.Same(_looks[1], wall.GetComponent<SpriteRenderer>().sprite);
		Assert.Equal(0, Dropped() + Stats.Instance.GetKillCount(true));
		Assert.Equal(60, Stats.Instance.GetWallDamage(true));

		// After hits of 60 and 50 and a regen of 6, the health is 6. A hit of 10 then destroys the
		// wall once, and total wall damage is bounded at 105 to 106.
		wall.BaseHit(50);
		wall.RegenOverTime = 6;
		Frames(30);
		Assert.Equal(6, MainBase.FinalBaseHealth, 1);
		wall.BaseHit(10);
		Assert.Equal(1, destroyed);
		Assert.Equal(0, MainBase.FinalBaseHealth);
		Assert.Same(_looks[2], wall.GetComponent<SpriteRenderer>().sprite);
		Assert.InRange(Stats.Instance.GetWallDamage(true), 105, 106);
	}

	[Fact]
	public void KillIsCountedByTypeAndLevelAndDropsTheScrapsWhereTheEnemyDies()
	{
		// A hit of 5 on 2 hit points counts 2 as damage. The scraps and the explosion appear at y
		// 1, where the foe was.
		var foe = Foe<ExplodingPiecesEnemy>(3, 1, 2);
		foe.Type = Enemy.EnemiesTypes.Toktok;
		foe.Level = 2;
		Scraps(foe, 3);
		foe.Explosion = Prefab("boom");
		EngineHost.Frame();
		foe.Touched(5);
		EngineHost.Frame();
		Assert.True(foe == null);
		Assert.Equal(1, Stats.Instance.GetKillCount(Enemy.EnemiesTypes.Toktok, 2, true));
		Assert.Equal(2, Stats.Instance.GetDamageCount(true));
		var scraps = Object.FindObjectsOfType<Scrap>();
		Assert.Equal(3, scraps.Length);
		Assert.All(scraps, s => Assert.Equal(1, s.transform.position.y));
		Assert.Equal(1, GameObject.Find("boom(Clone)").transform.position.y);
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void RhinoSpeedsUpAfterItsHitsUnlessJammed(bool jammed)
	{
		// With 2 hits needed, the third hit triples the speed from -1.778 to -5.333. A used jammer
		// keeps the speed and gives no TransitionTrigger.
		var rhino = Foe<Rhino>(5, 0, 10, 1);
		rhino.NbTouchedBeforHighSpeed = 2;
		rhino.HighSpeedFactor = 3;
		rhino.HeadRenderer = Go("head", 5, 0).AddComponent<SpriteRenderer>();
		var jammer = Jammer();
		EngineHost.Frame();
		Assert.Equal(-1.778f, Speed(rhino).x, 3);

		if (jammed)
			jammer.Use();
		rhino.Touched(1);
		rhino.Touched(1);
		rhino.Touched(1);
		Assert.Equal(jammed ? -1.778f : -5.333f, Speed(rhino).x, 3);
		Assert.Equal(jammed ? 0 : 1, rhino.GetComponent<Animator>().Triggers.Count(t => t == "TransitionTrigger"));
	}

	[Fact]
	public void GhostSharkDodgesWithinTheSpawnBoundsWhenTouchedUnlessItCannotMove()
	{
		// The spawn bounds span y -4 to 4. After a hit, the test expects the dodge to land at an
		// absolute y of 1.6 to 4.
		Go("SpawnLowerBound", 8, -4);
		Go("SpawnUpperBound", 8, 4);
		var shark = Foe<GhostShark>(5, 0, 10);
		shark.TeleportSpeed = 20;
		EngineHost.Frame();
		shark.Touched(1);
		Frames(30);
		var y = shark.transform.position.y;
		Assert.InRange(Mathf.Abs(y), 1.6f, 4f);

		shark.CanMove = false;
		shark.Touched(1);
		Frames(30);
		Assert.Equal(y, shark.transform.position.y);
	}

	/// <summary>
	/// The spot is a 0.2 trigger one unit right of the mother. The baby starts as her inactive
	/// child.
	/// </summary>
	SpiderMama Mama(float y)
	{
		var mama = Foe<SpiderMama>(4, y, 5);
		mama.Type = Enemy.EnemiesTypes.SpiderMama;
		var spot = Go("spot", 5, y);
		spot.transform.parent = mama.transform;
		spot.AddComponent<BoxCollider2D>().size = new Vector2(.2f, .2f);
		spot.AddComponent<DestroyTrigger>();
		mama.CriticalExplosion = Prefab("critical");
		mama.CriticalExplosion.AddComponent<Rigidbody2D>();
		mama.CriticalExplosion.AddComponent<CriticalExplosion>().ScreenTravelTimeFactor = 1;
		mama.BabiesCenter = mama.transform;
		mama.BabiesMaxRadius = 2;
		var baby = Go("baby", 4.5f, y + .5f, "enemy");
		baby.SetActive(false);
		baby.transform.parent = mama.transform;
		baby.AddComponent<Rigidbody2D>();
		var spider = baby.AddComponent<SpiderBaby>();
		spider.ScreenTravelTimeFactor = 1;
		spider.DeploySpeed = 1;
		mama.Babies = new[] { baby };
		return mama;
	}

	[Fact]
	public void SpiderMamaCriticalHitKillsHerBabiesWithHerElseTheySpread()
	{
		var perfect = Mama(2);
		var other = Mama(-2);
		var lost = perfect.Babies[0];
		var born = other.Babies[0];
		EngineHost.Frame();
		// This shot covers only the first mother's spot at (5, 2), while the other mother is just
		// touched.
		Go("shot", 5, 2, "laser", .3f);
		other.Touched(5);
		Frames(3);
		// A hit on the spot kills the mother and her baby, counts one perfect hit and leaves a
		// critical explosion at y 2 moving at -1.778. The other baby is freed, stands still, then
		// moves.
		Assert.True(perfect == null && lost == null);
		Assert.Equal(1, Stats.Instance.GetSpiderMamaPerfectCount(true));
		Assert.Equal(2, Kills(Enemy.EnemiesTypes.SpiderMama));
		var critical = Object.FindObjectOfType<CriticalExplosion>();
		Assert.Equal(2, critical.transform.position.y);
		Assert.Equal(-1.778f, Speed(critical).x, 3);

		Assert.True(born.activeSelf && born.transform.parent == null);
		Assert.Equal(Vector2.zero, Speed(born.transform));
		Frames(60);
		Assert.Equal(-1.778f, Speed(born.transform).x, 3);
	}

	[Fact]
	public void LittleGirlChangesStageAsSheLosesHitPointsAndBlowsUpWhenKilled()
	{
		// The near foe at x 6 is 2 away from the girl, which is within the blast radius of 3.
		var girl = Foe<LittleGirl>(4, 0, 9);
		var blast = girl.gameObject.AddComponent<TriggerExplosion>();
		blast.Damage = 2;
		blast.Radius = 3;
		var near = Foe<Enemy>(6, 0, 5);
		EngineHost.Frame();
		girl.Touched(2);
		// 2 of 9 gives no stage yet, and 7 gives Stage1 and Stage2. Her death at 9 makes the blast
		// take the near foe from 5 to 3.
		Assert.Empty(girl.GetComponent<Animator>().Triggers);
		girl.Touched(2);
		girl.Touched(3);
		Assert.Equal(new[] { "Stage1", "Stage2" }, girl.GetComponent<Animator>().Triggers);
		Assert.Equal(5, near.HitPoints);
		girl.Touched(2);
		Assert.Equal(3, near.HitPoints);
	}

	[Fact]
	public void JellyfishHidesInTurnUntilJammedAndItsKillWhileJammedIsCounted()
	{
		var jelly = Foe<JellyFish>(4, 0, 1);
		jelly.VisibleDuration = 1;
		jelly.InvisibleDuration = .5f;
		jelly.Lights = Go("lights", 4, 0);
		var collider = jelly.GetComponent<BoxCollider2D>();
		var jammer = Jammer();
		// After 36 frames the jellyfish is hidden: its collider is off, its lights are on and
		// Invisible is set. Until then checks that it keeps turning visible and hidden.
		Frames(36);
		Assert.False(collider.enabled);
		Assert.True(jelly.Lights.activeSelf && jelly.GetComponent<Animator>().Bools["Invisible"]);
		Until(() => collider.enabled);
		Until(() => !collider.enabled);

		// After the jammer, the jellyfish must stay visible and flap. A kill in that state counts
		// as a hidden jellyfish kill.
		jammer.Use();
		Frames(60);
		Assert.True(collider.enabled);
		Assert.Contains("Flap", jelly.GetComponent<Animator>().Triggers);
		jelly.Touched(1);
		EngineHost.Frame();
		Assert.Equal(1, Stats.Instance.GetHiddenJellyfishKillCount(true));
	}

	MultiExplosions Boom(float duration)
	{
		// Three "fire" explosions spread over the given duration.
		var boom = Prefab("bigboom").AddComponent<MultiExplosions>();
		boom.Explosions = new[] { Prefab("fire") };
		boom.ExplosionsDuration = duration;
		boom.NumberOfExplosions = 3;
		return boom;
	}

	[Fact]
	public void BigEnemyDropsItsScrapsDuringItsExplosionAndDiesAfterIt()
	{
		var big = Foe<BigEnemy>(4, 0, 2);
		big.Type = Enemy.EnemiesTypes.BigEnemy;
		Scraps(big, 4);
		big.BigBoom = Boom(1);
		EngineHost.Frame();
		// Two hits of 2 kill the foe. One frame later it has dropped some but not all 4 scraps and
		// has no kill; after 40 frames it is gone with all 4 dropped and the kill counted.
		big.Touched(2);
		big.Touched(2);
		EngineHost.Frame();
		Assert.InRange(Dropped(), 1, 3);
		Assert.Equal(0, Kills(Enemy.EnemiesTypes.BigEnemy));

		Frames(40);
		Assert.True(big == null);
		Assert.Equal(4, Dropped());
		Assert.Equal(1, Kills(Enemy.EnemiesTypes.BigEnemy));
	}

	// A 2x2 boss arriving from the right; the gauge, the wall and the wave director in the scene.
	T Boss<T>() where T : ABoss
	{
		Wall();
		Go("director", 0, 0).AddComponent<YAMGEnemiesSpawn>();
		var gauge = _gauge = Go("gauge", 0, 4).AddComponent<BossGaugeUpdater>();
		gauge.Gauge = Go("bar", 0, 4);
		gauge.Gauge.SetActive(false);
		gauge.Fill = Go("fill", 0, 4).AddComponent<Image>();
		// Placed at x 12 with factor 3, impact damage 20 and two explosion prefabs.
		var boss = Foe<T>(12, 0, 10, 3);
		boss.Animator = boss.GetComponent<Animator>();
		boss.GetComponent<SpriteRenderer>().sprite = Look(2);
		boss.AttackSpeedFactor = 4;
		boss.CanAttack = true;
		boss.EnemiesToSpawn = new string[0];
		boss.DamageDealtOnImpact = 20;
		boss.BigBoom = Boom(.5f);
		boss.WallBoom = Boom(.3f);
		Scraps(boss, 2);
		_weapon = Go("weapon", 12, 0);
		_weapon.transform.parent = boss.transform;
		_weapon.AddComponent<Animator>();
		return boss;
	}

	[Fact]
	public void BigShellFiresProtectsBlastsAttacksTheWallAndBreaks()
	{
		var boss = Boss<BigShell>();
		GameObject weapon = _weapon;
		var gauge = _gauge;
		boss.Type = Enemy.EnemiesTypes.BigShell;
		boss.SpecificBehaviourDuration = 2;
		boss.Muzzle = boss.transform;
		boss.BulletPrefab = Prefab("shell");
		boss.Shots = 2;
		boss.TimeBetweenTwoShots = .2f;
		boss.TimeWhileProtected = .3f;
		boss.Shield = Go("shield", 0, 0);
		boss.Shield.SetActive(false);
		var blast = weapon.AddComponent<BossBlast>();
		blast.DamageOnHit = 10;
		blast.WarmupTime = .2f;
		blast.BlastPrefab = Prefab("blast");
		EngineHost.Frame();
		// On arrival the gauge is shown full. The collider stays off until the boss settles at x
		// 7.89 or less.
		Assert.True(gauge.Gauge.activeSelf && gauge.Fill.fillAmount == 1 && !boss.GetComponent<Collider2D>().enabled);

		Until(() => boss.CurrentBehaviour == ABoss.State.SpecificBehaviour);
		Assert.True(boss.GetComponent<Collider2D>().enabled && boss.transform.position.x <= 7.89f);
		boss.Touched(4);
		// 4 of 10 hit points leaves the fill at 0.6.
		Assert.Equal(.6f, gauge.Fill.fillAmount, 3);
		Until(() => boss.Shield.activeSelf);
		Assert.Equal(2, boss.Animator.Triggers.Count(t => t == "Fire"));
		Assert.NotNull(GameObject.Find("shell(Clone)"));
		Until(() => weapon.GetComponent<Animator>().Triggers.Contains("Hit"));
		Assert.False(boss.Shield.activeSelf);
		weapon.SendMessage("DamageWall");
		weapon.SendMessage("EndBlast");
		// The blast's 10 damage leaves the wall at 90, and the wall attack of 20 brings it to 70.
		Assert.Equal(90, MainBase.FinalBaseHealth);

		Until(() => boss.CurrentBehaviour == ABoss.State.AttackingWall);
		Assert.True(boss.Animator.Bools["Attacking"]);
		boss.SendMessage("Attack");
		Until(() => Speed(boss).x > 0);
		Assert.Equal(70, MainBase.FinalBaseHealth);
		Until(() => boss.CurrentBehaviour == ABoss.State.SpecificBehaviour);
		Assert.False(boss.Animator.Bools["Attacking"]);

		// Taking all hit points breaks the boss, empties the gauge and triggers Killed. After the
		// boss is gone, one kill is counted.
		boss.Touched(boss.HitPoints);
		Assert.Equal(ABoss.State.Broken, boss.CurrentBehaviour);
		Assert.Equal(0, gauge.Fill.fillAmount);
		Assert.Contains("Killed", boss.Animator.Triggers);
		Until(() => boss == null);
		Assert.Equal(1, Kills(Enemy.EnemiesTypes.BigShell));
	}

	[Fact]
	public void MoskitorThatCannotAttackKeepsFiringPeriodAfterPeriod()
	{
		var boss = Boss<Moskitor>();
		boss.CanAttack = false;
		boss.SpecificBehaviourDuration = .5f;
		boss.WeaponCoolDown = .3f;
		var shot = _weapon.AddComponent<MoskitorSuperShot>();
		shot.BulletPrefab = Prefab("bullet");
		shot.Muzzle = _weapon.transform;
		var shots = _weapon.GetComponent<Animator>().Triggers;
		Until(() => boss.CurrentBehaviour == ABoss.State.SpecificBehaviour);
		// Without a wall attack, each 30-frame period must add at least one weapon trigger.
		for (var period = 0; period < 3; period++)
		{
			var before = shots.Count;
			Frames(30);
			Assert.True(shots.Count > before);
		}
	}

	[Theory]
	[InlineData("laser", 3, 90, false)]
	[InlineData("laser", 0, 100, true)]
	[InlineData("tesla", 3, 95, true)]
	[InlineData("supershot", 3, 93, false)]
	[InlineData("atomic", 3, 93, false)]
	public void MoskitorWeaponHitsTheWallOrTheShip(string kind, float shipY, float health, bool locked)
	{
		var boss = Boss<Moskitor>();
		var weapon = _weapon;
		boss.SpecificBehaviourDuration = .5f;
		boss.WeaponCoolDown = .3f;
		// The ship is at x -7, and shipY decides whether it stands in the weapon's way.
		var ship = Go("ship", -7, shipY, "Player").AddComponent<SpaceShip>();
		ship.Sprite = ship.gameObject;
		ship.gameObject.AddComponent<SpriteRenderer>();
		ship.Muzzle = ship.transform;
		var bullet = Prefab("bullet", .3f).AddComponent<ExplodingPiecesEnemy>();
		bullet.Type = Enemy.EnemiesTypes.BossBullet;
		bullet.ScreenTravelTimeFactor = 10;
		bullet.DamageDealtOnImpact = 7;
		switch (kind)
		{
			case "laser":
				var laser = weapon.AddComponent<MoskitorLaser>();
				laser.LaserFire = Go("fire", 0, 0).AddComponent<SpriteRenderer>();
				laser.DamagePerSecond = 10;
				laser.LaserDuration = 1;
				laser.DamageInterval = .5f;
				laser.LaserHitPrefab = Prefab("hit");
				break;
			case "tesla":
				var tesla = weapon.AddComponent<MoskitorTesla>();
				tesla.ElecEffect = Prefab("elec");
				tesla.EffectDuration = 1;
				break;
			case "supershot":
				var shot = weapon.AddComponent<MoskitorSuperShot>();
				shot.BulletPrefab = bullet.gameObject;
				shot.Muzzle = weapon.transform;
				break;
			default:
				var node = weapon.AddComponent<MoskitorAtomicNode>();
				node.BulletPrefab = bullet.gameObject;
				node.BulletStart = weapon.transform;
				// The test itself sends CreateAtomicBullet once FireAtomicNode is triggered.
				Until(() => weapon.GetComponent<Animator>().Triggers.Contains("FireAtomicNode"));
				weapon.SendMessage("CreateAtomicBullet");
				break;
		}

		var wasLocked = false;
		// The lock is collected on every frame, since it may end before the boss turns to the
		// wall.
		Until(() =>
		{
			wasLocked |= ship.IsLocked;
			return boss.CurrentBehaviour == ABoss.State.AttackingWall;
		});
		Frames(60);
		// The expected health is 90 from the laser, 100 when the ship blocks it, 95 from the
		// tesla, and 93 from a bullet with impact 7.
		Assert.Equal(health, MainBase.FinalBaseHealth);
		Assert.Equal(locked, wasLocked);
	}
}
