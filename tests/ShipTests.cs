/*
 * Plays scenes of the full game loop: the ship, its reload zone at the base, the bullet pool, the
 * recycler, gravity and the bonus giver, with enemies and tutorial steps added per test. Game must
 * be called first; it builds the scene and runs one frame so every Start has run before a test
 * acts. Results are read from Stats, from the bonus texts on screen, from static instances and
 * from the AllGarbages list.
 */
using System.Linq;
using Assets.Input;
using Assets.Props.Init;
using Assets.Props.Player;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShipTests : EngineTest
{
	/// <summary>
	/// Counts the StepInVerified and StepOutVerified messages that reach its object, which the step
	/// added beside it by Step is expected to send.
	/// </summary>
	public class Probe : MonoBehaviour
	{
		public int In, Out;
		void StepInVerified() { In++; }
		void StepOutVerified() { Out++; }
	}

	readonly Transform _prefabs;
	SpaceShip _ship;
	Recycler _recycler;
	BulletPool _pool;
	GameObject _base;

	public ShipTests()
	{
		GameMode.Target = GameMode.TargetGroups.Selection;
		// AllGarbages is a static list, which the base class's reset of delegates and singletons
		// leaves alone, so it is cleared here; Stats.Instance is a fresh instance after that reset
		// and needs Init.
		AGarbage.AllGarbages.Clear();
		Stats.Instance.Init();
		var holder = new GameObject("prefabs");
		holder.SetActive(false);
		_prefabs = holder.transform;
	}

	GameObject Prefab(string tag = "laser", float size = 0.2f)
	{
		var go = Go("prefab", 0, 0, tag, size);
		go.transform.parent = _prefabs;
		return go;
	}

	GameObject Shot(float damage = 1)
	{
		var go = Prefab();
		var bullet = go.AddComponent<Bullet>();
		bullet.Damage = damage;
		bullet.Speed = 20;
		return go;
	}

	GameObject Scrap(int ammo, int metal)
	{
		// A solid collider instead of a trigger lets the scrap land and rest on the ground, and
		// drag slows it as it flies.
		var go = Prefab("Untagged", 0.3f);
		go.GetComponent<BoxCollider2D>().isTrigger = false;
		go.GetComponent<Rigidbody2D>().drag = 2;
		var scrap = go.AddComponent<AmmoGarbage>();
		scrap.NbAmmo = ammo;
		scrap.NbMetalFragment = metal;
		return go;
	}

	// A shot whose explosion gives a DOUBLE FRAG of the reward for two kills.
	GameObject FragShot(int reward)
	{
		// The explosion's radius of 2 reaches a second enemy standing 1.5 units above the first in
		// the tests below.
		var shot = Shot();
		var explosion = shot.AddComponent<TriggerExplosion>();
		explosion.Damage = 5;
		explosion.Radius = 2;
		var frag = shot.AddComponent<XFrag>();
		frag.KillsRequired = 2;
		frag.Reward = reward;
		return shot;
	}

	// The game scene: the wall on the left (x = -7), the base's reload zone at its foot, the ship above it,
	// the ground along the bottom of the screen.
	void Game(int ammo = 10, params GameObject[] shots)
	{
		var cam = Go("cam", 0, 0, "MainCamera");
		cam.transform.position = new Vector3(0, 0, -10);
		cam.AddComponent<Camera>();
		Go("audio", 0, 0).AddComponent<AudioController>();
		Go("input", 0, 0).AddComponent<AutoInput>();
		Go("story", 0, 0).AddComponent<Story>().ReadStoryFile();
		_base = Go("base", -7, -4);
		var zone = _base.AddComponent<BoxCollider2D>();
		zone.size = new Vector2(2, 2);
		zone.isTrigger = true;
		// The ground's top edge is at y = -5, so a 0.3 scrap comes to rest with its center at
		// -4.85.
		Go("ground", 0, -5.5f).AddComponent<BoxCollider2D>().size = new Vector2(40, 1);
		// The ship starts 6 units above the zone at (-7, -4).
		var ship = Go("ship", -7, 2, "Player", 1);
		_ship = ship.AddComponent<SpaceShip>();
		_ship.Speed = 6;
		_ship.ReloadZone = zone;
		_ship.Muzzle = Go("muzzle", -6.5f, 2).transform;
		_ship.Muzzle.parent = ship.transform;
		Go("gravity", 0, 0).AddComponent<RotatingGravity>();
		_recycler = Go("recycler", 0, 0).AddComponent<Recycler>();
		_recycler.MaxAmmo = ammo;
		_recycler.VacuumStrength = 20;
		_pool = Go("pool", 0, 0).AddComponent<BulletPool>();
		_pool.Prefabs = shots.Length > 0 ? shots : new[] { Shot() };
		var giver = Go("giver", 0, 0).AddComponent<ActionBonusGiver>();
		giver.BonusTextPrefab = Prefab("Untagged", 0);
		giver.BonusTextPrefab.AddComponent<Text>();
		giver.BonusPrefab = Scrap(1, 1);
		giver.TextParent = giver.transform;
		giver.InstancesPerSecond = 1;
		// One frame makes every component's Start run before the test acts.
		EngineHost.Frame();
	}

	static T Foe<T>(float x, float y, float hp, Enemy.EnemiesTypes type = Enemy.EnemiesTypes.Rhino) where T : Enemy
	{
		var e = Go(typeof(T).Name, x, y, "enemy", 1).AddComponent<T>();
		e.HitPointsFactor = hp;
		e.Type = type;
		return e;
	}

	static Probe Step<T>() where T : MonoBehaviour
	{
		var go = Go("step", 0, 0);
		go.AddComponent<T>();
		return go.AddComponent<Probe>();
	}

	static int Bonus(string text, int reward)
	{
		var count = Stats.Instance.GetInGameBonusCount(text, true);
		Assert.Equal(count * reward, Stats.Instance.GetInGameBonusMetalCount(text, true));
		// Each bonus must pay count times reward in metal and show one text that reads the name, a
		// plus sign and the reward.
		Assert.Equal(count, Object.FindObjectsOfType<Text>().Count(t => t.text == text + " +" + reward));
		return count;
	}

	void Touch(float y)
	{
		var input = AutoInput.Input.gameObject;
		// The world point is converted to screen coordinates, and the messages select the input
		// object itself, as only touches aimed at it are reported.
		var at = Camera.main.WorldToScreenPoint(new Vector3(-7, y, 0));
		input.SendMessage("OnFingerDown", new FingerDownEvent { Selection = input, Position = at, Finger = new Finger() });
		input.SendMessage("OnFingerUp", new FingerUpEvent { Selection = input, Position = at, Finger = new Finger() });
	}

	[Fact]
	public void ShipMovesToTheTouchButNotWhileLocked()
	{
		Game();
		Touch(-1);
		// At speed 6, the 3 units from y = 2 down to -1 take 0.5 s, well within 40 frames.
		Frames(40);
		Assert.Equal(-1f, _ship.transform.position.y, 3);

		_ship.Lock(1);
		Touch(3);
		// The 1 s lock outlasts 20 frames; after 60 frames in all, the 4 units up to y = 3, about
		// 0.67 s of travel, are covered.
		Frames(20);
		Assert.Equal(-1f, _ship.transform.position.y, 3);
		Frames(40);
		Assert.Equal(3f, _ship.transform.position.y, 3);
	}

	[Fact]
	public void ShipConnectsInTheReloadZoneUnlessItIsTakenAway()
	{
		Game();
		var toggle = Go("toggle", 0, 0).AddComponent<Toggle>();
		Go("wall", -8, 0).AddComponent<MainBase>().PlayerConnectedVisual = toggle;
		int vacuums = 0, normals = 0;
		RotatingGravity.Instance.OnGravityVacuums += () => vacuums++;
		RotatingGravity.Instance.OnGravityNormal += () => normals++;
		Frames(2);
		Assert.False(toggle.isOn);

		_ship.transform.position = new Vector3(-7, -4, 0);
		// Connecting switches gravity to vacuum once, with a pull toward the wall on the left
		// (negative x).
		Frames(45);
		Assert.True(_ship.IsConnected && toggle.isOn);
		Assert.Equal(1, vacuums);
		Assert.True(RotatingGravity.Instance.VaccumForce.x < 0);

		_ship.transform.position = new Vector3(-7, 2, 0);
		Frames(2);
		Assert.False(_ship.IsConnected || toggle.isOn);
		Assert.Equal(1, normals);

		_ship.transform.position = new Vector3(-7, -4, 0);
		// While this step is present the ship does not connect and no second vacuum is raised,
		// until the next step lets it connect again.
		Go("tuto", 0, 0).AddComponent<RecyclingOneTime>().Base = _base;
		Frames(3);
		Assert.False(_ship.IsConnected);
		Assert.Equal(1, vacuums);

		Go("tuto2", 0, 0).AddComponent<AnimateBase>().Base = _base;
		Frames(2);
		Assert.True(_ship.IsConnected);
	}

	[Fact]
	public void ShotsSpendRoundsReportTheLastOneAndNoneOnInfiniteAmmo()
	{
		Game(2);
		var empty = Step<EmptyAmmoOneTime>();
		// Only the step kept alive reports, so In counts a single step.
		Object.Destroy(Step<EmptyAmmoOneTime>().gameObject);
		EngineHost.Frame();
		_ship.Fire();
		Assert.Equal(1, _recycler.Ammo);
		Assert.Equal(0, empty.In);
		// With MaxAmmo 2, the second shot uses the last round and the third finds none: two shots,
		// two misses and one empty-ammo event.
		_ship.Fire();
		_ship.Fire();
		Frames(30);
		Assert.Equal(1, empty.In);
		Assert.Equal(2, Stats.Instance.GetBulletShotCount(true));
		Assert.Equal(2, Stats.Instance.GetBulletMissCount(true));
		Assert.Equal(1, Stats.Instance.GetZeroAmmo(true));

		Go("tuto", 0, 0).AddComponent<SetInfiniteAmmo>();
		EngineHost.Frame();
		_ship.Fire();
		_ship.Fire();
		EngineHost.Frame();
		// Infinite ammo fires both bullets, and the empty step is not told again.
		Assert.Equal(2, Object.FindObjectsOfType<Bullet>().Length);
		Assert.Equal(1, empty.In);
	}

	[Theory]
	[InlineData(Enemy.EnemiesTypes.Rhino, 1)]
	[InlineData(Enemy.EnemiesTypes.BossBullet, 0)]
	public void OneBulletsTwoKillsGiveDoubleFragAndTheFrameBonus(Enemy.EnemiesTypes type, int frags)
	{
		// One explosion kills the foes at y = 2 and 3.5; Rhino kills give one DOUBLE FRAG while
		// BossBullet kills give none, and MASSACRE is paid in either case.
		Game(10, FragShot(5));
		var global = Go("global", 0, 0).AddComponent<GlobalDamageBonus>();
		global.BonusText = "MASSACRE";
		global.Reward = 1;
		global.DamageRequired = 1;
		global.KillsRequiered = 2;
		global.HigherBonusDamage = global.HigherBonusKills = 100;
		Foe<Enemy>(0, 2, 1, type);
		Foe<Enemy>(0, 3.5f, 1, type);
		EngineHost.Frame();

		_ship.Fire();
		Frames(20);
		Assert.Equal(2, Stats.Instance.GetKillCount(type, true));
		Assert.Equal(frags, Bonus("DOUBLE FRAG", 5));
		Assert.Equal(1, Bonus("MASSACRE", 1));
		// The expected garbage is 5 per DOUBLE FRAG plus 1 for MASSACRE, so 6 for Rhino and 1 for
		// BossBullet.
		Assert.Equal(5 * frags + 1, AGarbage.AllGarbages.Count);
	}

	[Fact]
	public void KillAfterABounceGivesBounceKillAndCriticalHitGivesSpiderShot()
	{
		var shot = Shot();
		shot.AddComponent<BounceKill>().Reward = 3;
		Game(10, shot);
		var spot = Go("critical", 4, 3.5f);
		spot.AddComponent<BoxCollider2D>();
		spot.AddComponent<DestroyTrigger>();
		spot.AddComponent<SpiderShot>().Reward = 2;
		// The 100-hit-point foe bounces the first shot toward the target at (-4, 4), which earns
		// BounceKill but no SPIDERSHOT; a second shot from y = 3.5 reaches the critical spot at
		// (4, 3.5).
		Foe<Enemy>(0, 1.7f, 100).BounceBullets = true;
		Go("target", -4, 4, "enemy", 2).AddComponent<Enemy>().HitPointsFactor = 1;
		EngineHost.Frame();

		_ship.Fire();
		Frames(40);
		Assert.Equal(1, Bonus(BounceKill.StatKey, 3));
		Assert.Equal(0, Bonus("SPIDERSHOT", 2));

		_ship.Muzzle.position = new Vector3(-6.5f, 3.5f, 0);
		_ship.Fire();
		Frames(40);
		Assert.Equal(1, Bonus("SPIDERSHOT", 2));
	}

	[Fact]
	public void ScrapsAreVacuumedToTheConnectedShipAndRecycled()
	{
		Game();
		var reloaded = Step<WaitForScrapsRecycled>();
		_ship.transform.position = new Vector3(-7, -4, 0);
		var enemy = Foe<ExplodingPiecesEnemy>(0, -4, 1);
		enemy.ScrapPrefab = Scrap(3, 2);
		enemy.NumberOfPieces = 2;
		EngineHost.Frame();

		_ship.Fire();
		_ship.Fire();
		// Both pieces lie as garbage after 12 frames and are recycled by 62. Two shots leave 8
		// rounds, the 2 × 3 collected rounds top them up only to MaxAmmo 10, the collected-ammo
		// stat still counts all 6, and metal comes to 2 × 2.
		Frames(12);
		Assert.Equal(2, AGarbage.AllGarbages.Count);
		Frames(50);
		Assert.Empty(AGarbage.AllGarbages);
		Assert.Equal(10, _recycler.Ammo);
		Assert.Equal(4, Story.Instance.MetalAvailable);
		Assert.Equal(4, Stats.Instance.GetMetalCount(true));
		Assert.Equal(6, Stats.Instance.GetAmmoCollected(true));
		Assert.Equal(2, reloaded.Out);
	}

	[Fact]
	public void ScrapsLieOnTheGroundUntilTheSwitchedOnVacuumPullsThemToTheConnectedShip()
	{
		Game();
		var scrap = Object.Instantiate(Scrap(3, 2), new Vector3(-7, 4, 0), Quaternion.identity);
		// With the ship away from the zone, the scrap falls from y = 4 to rest at -4.85, and
		// nothing is collected until the ship enters the zone.
		Frames(90);
		Assert.Equal(-4.85f, scrap.transform.position.y, 2);
		Assert.Equal(0, Stats.Instance.GetAmmoCollected(true));
		_ship.transform.position = new Vector3(-7, -4, 0);
		Frames(60);
		Assert.Equal(3, Stats.Instance.GetAmmoCollected(true));

		Go("tuto", 0, 0).AddComponent<DeactivateVacuumer>().WorkStepIn();
		scrap = Object.Instantiate(Scrap(3, 2), new Vector3(-2, -3, 0), Quaternion.identity);
		Frames(90);
		// With the vacuum off, the scrap drops straight down without drifting; switching it back
		// on collects its 3 rounds.
		Assert.Equal(new Vector3(-2, -4.85f, 0), scrap.transform.position);
		Go("tuto", 0, 0).AddComponent<ActivateVacuumer>().WorkStepIn();
		Frames(60);
		Assert.Equal(6, Stats.Instance.GetAmmoCollected(true));
	}

	[Fact]
	public void BonusScrapsThrownNearTheConnectedShipAreAllRecycled()
	{
		// A fixed seed keeps UnityEngine.Random values the same from run to run.
		Random.InitState(2);
		Game(10, FragShot(10));
		_ship.transform.position = new Vector3(-7, -3, 0);
		Foe<Enemy>(-5, -3, 1);
		Foe<Enemy>(-5, -1.5f, 1);
		EngineHost.Frame();
		_ship.Fire();
		Frames(300);
		Assert.Equal(1, Bonus("DOUBLE FRAG", 10));
		Assert.Empty(AGarbage.AllGarbages);
	}

	[Fact]
	public void CaughtTruckChangesTheAmmunitionToALaserWhoseFrameGivesSuperFrag()
	{
		var beam = Prefab();
		var laser = beam.AddComponent<Laser>();
		laser.DamagePerSecond = 60;
		laser.Width = 1;
		laser.Duration = 0.5f;
		var frag = beam.AddComponent<SuperFrag>();
		frag.DamageFactorRequired = 3;
		frag.Reward = 2;
		// The laser prefab is third in the pool's list, after two ordinary shots.
		Game(10, Shot(), Shot(), beam);
		var caught = Step<WaitForTruckCatch>();
		var truck = Go("truck", -7, 4, "Untagged", 1).AddComponent<AmmoTruck>();
		truck.Type = BulletPool.BulletType.Laser;
		Foe<Enemy>(0, 2, 10);
		Foe<Enemy>(3, 2, 10);
		// The truck starts just above the ship and is caught within 30 frames, which switches the
		// recycler to the laser.
		Frames(30);
		Assert.Equal(1, caught.In);
		Assert.Equal(BulletPool.BulletType.Laser, _recycler.CurrentType);
		Assert.Equal(1, Stats.Instance.GetTrucksCollectedCount(BulletPool.BulletType.Laser, true));

		_ship.Fire();
		EngineHost.Frame();
		// One frame of the 60-per-second beam is expected to hit both foes on its line at y = 2
		// and pay SUPERFRAG.
		Assert.Equal(1, Bonus("SUPERFRAG", 2));
		Assert.All(Object.FindObjectsOfType<Enemy>(), e => Assert.True(e.HitPoints < 10));
	}

	[Fact]
	public void BossGarbageUnlocksItsWeaponAndIsRecycled()
	{
		Game();
		_ship.transform.position = new Vector3(-7, -4, 0);
		var go = Go("boss garbage", 0, -4, "Untagged", 1);
		// The object is built inactive so that WeaponName and UpgradeLevel are set before
		// activation, which records the upgrade in the progression at once.
		go.SetActive(false);
		var garbage = go.AddComponent<BossGarbage>();
		garbage.WeaponName = "VULCAIN_GUN";
		garbage.UpgradeLevel = 1;
		go.SetActive(true);
		Assert.Equal(1, Story.Instance.Progression["bg_vulcain"].Number);
		Assert.Equal("Vulcain gun", BossGarbage.Instance.WeaponFullName);

		Frames(60);
		Assert.Null(BossGarbage.Instance);
		Assert.True(go == null);
	}

	[Fact]
	public void BigGunAndSpecialAbilitiesSpendRoundsAndReachTheEnemies()
	{
		Game();
		Go("panel", 0, 0).AddComponent<EquippedWeaponPanel>();
		EquippedWeaponPanel.Instance.Equip(ABigGun.BigGunType.VULCAIN_GUN, ASpecialAbility.SpecialAbilities.JAMMER);
		var gun = _ship.gameObject.AddComponent<VulcainGun>();
		gun.MaxRounds = 2;
		gun.BulletPrefab = Shot();
		gun.BulletsPerBurst = 3;
		gun.TimeBetweenBullets = 0.1f;
		var jammer = _ship.gameObject.AddComponent<Jammer>();
		jammer.Type = ASpecialAbility.SpecialAbilities.JAMMER;
		jammer.MaxRounds = 1;
		var freeze = _ship.gameObject.AddComponent<SuperFreeze>();
		freeze.MaxRounds = 1;
		freeze.Duration = 1;
		freeze.SlowFactor = 100;
		var fired = Go("step", 0, 0).AddComponent<WaitForWeaponFired>();
		fired.WaitFor = WaitForWeaponFired.WaitType.BigGun;
		var probe = fired.gameObject.AddComponent<Probe>();
		var narval = Foe<Narval>(8, 0, 5);
		narval.ScreenTravelTimeFactor = 1;
		Go("SpawnLowerBound", 8, -4);
		Go("SpawnUpperBound", 8, 4);
		var shark = Foe<GhostShark>(8, -3, 5);
		var detector = Go("detector", 7, -3).AddComponent<GhosSharkBulletDetector>();
		detector.GhostSharkBehaviour = shark;
		EngineHost.Frame();
		Assert.Same(gun, _ship.CurrentBigGun);
		Assert.Same(jammer, _ship.CurrentSpecialAbility);

		// The first Fire falls inside the 0.5 s lock and spends nothing; 20 frames later the lock
		// is over, and the next burst spends one round and fires 3 bullets.
		_ship.Lock(0.5f);
		gun.Fire();
		Assert.Equal(2, gun.Rounds);
		Frames(20);
		gun.Fire();
		Frames(10);
		Assert.Equal(1, gun.Rounds);
		Assert.Equal(3, Stats.Instance.GetBulletShotCount(true));
		Frames(60);
		Assert.Equal(1, probe.Out);

		freeze.Use();
		Assert.False(shark.CanMove);
		Assert.Equal(-17.78f / 1000, narval.GetComponent<Rigidbody2D>().velocity.x, 4);
		// 31 frames outlast the 1 s freeze, after which the travel time is back to its original
		// value.
		Frames(31);
		Assert.Equal(Enemy.OriginalMoskitoTravelTime, Enemy.MoskitoTravelTime);

		_ship.CurrentSpecialAbility.Use();
		_ship.CurrentSpecialAbility.Use();
		// With MaxRounds 1, two uses are expected to leave the factor at 0.5, down from 1.
		Assert.Equal(0.5f, narval.ScreenTravelTimeFactor);
	}
}
