/*
 * Keeps game counters as numbers in two JSON objects: Statistics holds lifetime totals saved in
 * PlayerPrefs under one key, and a per-level object is replaced by ResetTempStats. Public Add
 * methods build a key and pass it to IncrementStat, which adds to both stores and raises
 * OnStatsUpdated with before and after values. Get methods read the store chosen by
 * onlyCurrentWave. One lazily created instance is shared, and nothing reaches disk until Save
 * runs.
 */
using System;
using Boomlagoon.JSON;
using UnityEngine;

public class Stats
{
	public delegate void StatsLoadedEvent();
	public delegate void StatsUpdatedEvent(string statKey,int previousTotalValue, int newTotalValue, int previousGameValue, int newGameValue);
	public event StatsLoadedEvent OnStatsLoaded;

	/// <summary>
	/// PlayerPrefs key holding the whole Statistics object as one JSON string.
	/// </summary>
	public const string PERSISTANCE_KEY = "Stats";

	public const string TotalEnemiesKilledKey = "EnemiesKilled";
	public const string DamageDoneKey = "DamageDone";
	public const string MetalEarnedKey = "MetalEarned";
	public const string EnemyKilledKey = "Killed";

	public const string TrucksGeneratedKey = "TrucksGenerated";
	public const string TotalTrucksGeneratedKey = "TotalTrucksGenerated";
	public const string TrucksCollectedKey = "TrucksCollected";
	public const string TotalTrucksCollectedKey = "TotalTrucksCollected";

	/// <summary>
	/// Prefixes to which a bonus, mark or medal name is appended to form a key.
	/// </summary>
	public const string InGameBonusKey = "IGB_";
	public const string InGameBonusMetalKey = "IGB_Metal_";
	public const string MarkKey = "Mark_";
	public const string MedalKey = "Medal_";

	public const string BulletShotKey = "BulletsShot";
	public const string BulletHitKey = "BulletsHit";
	public const string BulletMissKey = "BulletMiss";
	public const string HitStreakKey = "HitStreak";
	public const string MaxHitStreakKey = "MaxHitStreak";
	public const string ZeroAmmoKey = "ZeroAmmo";
	public const string AmmoCollectedKey = "AmmoCollected";
	public const string TiltsKey = "Tilts";
	public const string WallDamageKey = "TotalWallDamage";
	public const string SpiderMamaPerfectKey = "SpiderMamaPerfectKills";
	public const string BigGunCratesKey = "BugGunCratesCollected";
	public const string SpecialAbilitiesCratesKey = "SpecialAbilitiesCratesCollected";
	public const string GunFactoryOpenedKey = "GunFacOpened";
	public const string GreenCellDuplications = "GreenCellDuplications";
	public const string HiddenJellyfishKillsKey = "HiddenJellyfishKillsKey";


	/// <summary>
	/// Set once ReadStatsFile has finished, including when parsing gave null and totals started
	/// empty.
	/// </summary>
	public bool StatsLoaded { get; private set; }

	public JSONObject Statistics;

	//Current level stats
	private JSONObject _currentLevelStatistics;

	private static Stats _instance;
	public static Stats Instance
	{
		// Created on first access; the constructor loads saved totals at once.
		get { return _instance ?? (_instance = new Stats()); }
	}

	private Stats()
	{
		Init();
	}

	public void Init()
	{
		// Resets the level store before reading, so both stores exist before any Add or Get call.
		ResetTempStats();
		ReadStatsFile();
	}

	public void ReadStatsFile()
	{
		Statistics = JSONObject.Parse(PlayerPrefs.GetString(PERSISTANCE_KEY, string.Empty));

		if (Statistics == null)
		{
			Statistics = new JSONObject();
		}

		StatsLoaded = true;
		// During the first load, from the constructor, no handler can be attached yet, so only
		// later reloads reach subscribers.
		if (OnStatsLoaded != null)
		{
			OnStatsLoaded();
		}
	}

	public void Save()
	{
		if (Statistics != null)
		{
			// Writes every total, including zero entries that GetCount added while reading.
			PlayerPrefs.SetString(PERSISTANCE_KEY, Statistics.ToString());
			PlayerPrefs.Save();
		}
	}

	public void ResetTempStats()
	{
		// A fresh object, so per-level counts start from 0 while lifetime totals stay.
		_currentLevelStatistics = new JSONObject();
	}
	
	/// <summary>
	/// GetCount first stores a missing key as 0, so the indexed assignments below are valid; e.g.
	/// total 7 and level 2 with toAdd 3 become 10 and 5, and the event carries 7, 10, 2, 5.
	/// </summary>
	private void IncrementStat(string key, int toAdd=1)
	{
		int previousTotalValue = GetCount(key, false);
		int newTotalValue = previousTotalValue + toAdd;
		Statistics[key].Number = newTotalValue;

		int previousGameValue = GetCount(key, true);
		int newGameValue = previousGameValue + toAdd;
		_currentLevelStatistics[key].Number = newGameValue;

		FireStatsUpdatedEvent(key, previousTotalValue, newTotalValue, previousGameValue, newGameValue);
	}

	/// <summary>
	/// Changes only the level store; the event repeats the unchanged total as both old and new
	/// value.
	/// </summary>
	private void IncrementCurrentStat(string key, int toAdd = 1)
	{
		int previousTotalValue = GetCount(key, false);

		int previousGameValue = GetCount(key, true);
		int newGameValue = previousGameValue + toAdd;
		_currentLevelStatistics[key].Number = newGameValue;

		FireStatsUpdatedEvent(key, previousTotalValue, previousTotalValue, previousGameValue, newGameValue);
	}

	public void AddMetal(int count)
	{
		IncrementStat(MetalEarnedKey, count);
	}

	/// <summary>
	/// Damage is stored times 100 as an int, so 2.5 hit points add 250 and GetDamageCount later
	/// returns 2; it is logged even for the None type, which returns before any kill counter.
	/// </summary>
	public void AddKill(Enemy.EnemiesTypes type, int lvl, float enemyHitPoints)
	{
		//Log the amount of damage done to the enemy (classified by type)
		IncrementStat(DamageDoneKey, (int)(enemyHitPoints * 100f));

		//Log enemy kill by tier by type
		if (type == Enemy.EnemiesTypes.None)
		{
			return;
		}

		// Key is the enum name, then the level, then "Killed". GetKillCount(type, ...) sums the
		// keys of every level found.
		string statKey = type.ToString() + lvl + EnemyKilledKey;
		IncrementStat(statKey);
		IncrementStat(TotalEnemiesKilledKey);
	}

	public void AddTruckGenerated(BulletPool.BulletType type)
	{
		// Key is the enum value's name followed by TrucksGenerated; the overall total rises
		// alongside it.
		string statKey = type + TrucksGeneratedKey;
		IncrementStat(statKey);
		IncrementStat(TotalTrucksGeneratedKey);
	}

	public void AddTruckCollected(BulletPool.BulletType type)
	{
		string statKey = type + TrucksCollectedKey;
		IncrementStat(statKey);
		IncrementStat(TotalTrucksCollectedKey);
	}

	public void AddInGameBonus(string text, int reward)
	{
		// Each bonus keeps a count key and a separate metal key, so one call raises the count by 1
		// and the metal by reward.
		string countkey = InGameBonusKey + text;
		string metalKey = InGameBonusMetalKey + text;

		IncrementStat(countkey);
		IncrementStat(metalKey, reward);
	}

	public void AddMark(string name)
	{
		IncrementStat(MarkKey + name);
	}

	public void AddShot()
	{
		IncrementStat(BulletShotKey);
	}

	public void AddHit()
	{
		IncrementStat(BulletHitKey);
		IncrementStat(HitStreakKey);

		// These reads come after the increments, so they already include this hit.
		int currentStreakTotal = GetCurrentStreak(false);
		int currentMaxStreakTotal = GetMaxStreak(false);

		int currentStreak = GetCurrentStreak(true);
		int currentMaxStreak = GetMaxStreak(true);

		// The streak grows by one per hit, so a single increment keeps the max level with it; e.g.
		// level streak 4 over level max 3 lifts the max to 4. The lifetime max moves only if the
		// lifetime streak also passed it.
		if (currentStreak > currentMaxStreak)
		{
			if (currentStreakTotal > currentMaxStreakTotal)
			{
				IncrementStat(MaxHitStreakKey);
			}
			else
			{
				IncrementCurrentStat(MaxHitStreakKey);
			}
		}
	}

	public void AddMiss()
	{
		IncrementStat(BulletMissKey);
		// Sets the streak to 0 in both stores, which IncrementStat cannot do since it only adds.
		ResetStat(HitStreakKey);
	}

	public void AddTilt()
	{
		IncrementStat(TiltsKey);
	}

	public void AddZeroAmmo()
	{
		IncrementStat(ZeroAmmoKey);
	}

	public void AddAmmoCollected(int nb)
	{
		IncrementStat(AmmoCollectedKey, nb);
	}

	public void AddWallDamage(int damage)
	{
		IncrementStat(WallDamageKey, damage);
	}

	public void AddSpiderMamaPerfectKill()
	{
		IncrementStat(SpiderMamaPerfectKey);
	}

	public void AddBigGunCrateCollected()
	{
		IncrementStat(BigGunCratesKey);
	}

	public void AddSpecialAbilityCrateCollected()
	{
		IncrementStat(SpecialAbilitiesCratesKey);
	}

	public void AddGunFacOpened()
	{
		IncrementStat(GunFactoryOpenedKey);
	}

	public void AddGreenCellDuplication()
	{
		IncrementStat(GreenCellDuplications);
	}

	public void AddHiddenJellyfishKill()
	{
		IncrementStat(HiddenJellyfishKillsKey);
	}



	private bool Contains(string key, bool onlyCurrentWave)
	{
		var store = onlyCurrentWave ? _currentLevelStatistics : Statistics;
		return store.ContainsKey(key);
	}

	/// <summary>
	/// Reading has a side effect: a missing key is stored as 0, so it will appear in the saved
	/// totals.
	/// </summary>
	private int GetCount(string key, bool onlyCurrentWave)
	{
		var store = onlyCurrentWave ? _currentLevelStatistics : Statistics;

		if (!store.ContainsKey(key))
		{
			store.Add(key, 0);
		}

		return (int)store[key].Number;
	}

	/// <summary>
	/// Adds missing keys first so both can be read, then reports the old values with 0 as the new
	/// ones.
	/// </summary>
	private void ResetStat(string key)
	{
		var currentLevelObj = _currentLevelStatistics;
		var statisticsObj = Statistics;

		if (!currentLevelObj.ContainsKey(key))
		{
			currentLevelObj.Add(key, 0);
		}

		if (!statisticsObj.ContainsKey(key))
		{
			statisticsObj.Add(key, 0);
		}

		int statisticsNbr = (int)statisticsObj[key].Number;
		int currentLevelNbr = (int)currentLevelObj[key].Number;

		currentLevelObj[key].Number = 0;
		statisticsObj[key].Number = 0;

		FireStatsUpdatedEvent(key, statisticsNbr, 0, currentLevelNbr, 0);
	}

	public int GetInGameBonusCount(string bonusName, bool onlyCurrentWave)
	{
		string statKey = InGameBonusKey + bonusName;
		return GetCount(statKey, onlyCurrentWave);
	}

	public int GetKillCount(bool onlyCurrentWave)
	{
		return GetCount(TotalEnemiesKilledKey, onlyCurrentWave);
	}

	public int GetKillCount(Enemy.EnemiesTypes type, bool onlyCurrentWave)
	{
		int lvl;
		int total = 0;

		string prefix = type.ToString();

		// Matches keys made of the type name, an integer level and Killed, and sums them over
		// every level; keys whose middle part does not parse as an integer are skipped.
		foreach (System.Collections.Generic.KeyValuePair<string, JSONValue> pair in onlyCurrentWave ? _currentLevelStatistics : Statistics)
		{
			if (pair.Key.StartsWith(prefix) && pair.Key.EndsWith(EnemyKilledKey)
				&& int.TryParse(pair.Key.Substring(prefix.Length, pair.Key.Length - prefix.Length - EnemyKilledKey.Length), out lvl))
				total += (int)pair.Value.Number;
		}
		return total;
	}

	public int GetKillCount(Enemy.EnemiesTypes type, int lvl, bool onlyCurrentWave)
	{
		// None never gets kill keys, since AddKill returns before counting it.
		if (type == Enemy.EnemiesTypes.None)
		{
			return 0;
		}

		string statKey = type.ToString() + lvl + EnemyKilledKey;
		// Same key layout as AddKill, e.g. the type name, then 2, then Killed for level 2.
		return GetCount(statKey, onlyCurrentWave);
	}

	public int GetDamageCount(bool onlyCurrentWave)
	{
		// Undoes the times-100 storage from AddKill, dropping the fraction.
		return (int)(GetCount(DamageDoneKey, onlyCurrentWave) / 100f);
	}

	public int GetInGameBonusMetalCount(string bonusName, bool onlyCurrentWave)
	{
		string statKey = InGameBonusMetalKey + bonusName;
		return GetCount(statKey, onlyCurrentWave);
	}

	public System.Collections.Generic.Dictionary<string, int> GetAllInGameBonusCount(bool onlyCurrentWave)
	{
		//Key : text
		//Value : quantity

		System.Collections.Generic.Dictionary<string, int> result = new System.Collections.Generic.Dictionary<string, int>();
		JSONObject store = onlyCurrentWave ? _currentLevelStatistics : Statistics;

		foreach (System.Collections.Generic.KeyValuePair<string, JSONValue> pair in store)
		{
			// Reads the metal keys, so values are metal earned per bonus rather than trigger
			// counts, and zero entries are left out.
			if (pair.Key.StartsWith(InGameBonusMetalKey) && pair.Value.Number > 0)
			{
				// For IGB_Metal_Name, the third piece after splitting on underscores is Name.
				string bonusName = pair.Key.Split(new[] {'_'})[2];
				result.Add(bonusName, (int)pair.Value.Number);
			}
		}

		return result;
	}

	public int GetMetalCount(bool onlyCurrentWave)
	{
		return GetCount(MetalEarnedKey, onlyCurrentWave);
	}

	public int GetMarksCount(string name, bool onlyCurrentWave)
	{
		string statKey = MarkKey + name;
		return GetCount(statKey, onlyCurrentWave);
	}




	public int GetBulletShotCount(bool onlyCurrentWave)
	{
		return GetCount(BulletShotKey, onlyCurrentWave);
	}

	public int GetBulletHitCount(bool onlyCurrentWave)
	{
		return GetCount(BulletHitKey, onlyCurrentWave);
	}

	public int GetBulletMissCount(bool onlyCurrentWave)
	{
		return GetCount(BulletMissKey, onlyCurrentWave);
	}

	/// <summary>
	/// Current run of consecutive hits; AddMiss sets it back to 0.
	/// </summary>
	public int GetCurrentStreak(bool onlyCurrentWave)
	{
		return GetCount(HitStreakKey, onlyCurrentWave);
	}

	public int GetMaxStreak(bool onlyCurrentWave)
	{
		return GetCount(MaxHitStreakKey, onlyCurrentWave);
	}

	public int GetZeroAmmo(bool onlyCurrentWave)
	{
		return GetCount(ZeroAmmoKey, onlyCurrentWave);
	}

	public int GetAmmoCollected(bool onlyCurrentWave)
	{
		return GetCount(AmmoCollectedKey, onlyCurrentWave);
	}

	public int GetTiltsCount(bool onlyCurrentWave)
	{
		return GetCount(TiltsKey, onlyCurrentWave);
	}

	public int GetTrucksGeneratedCount(bool onlyCurrentWave)
	{
		return GetCount(TotalTrucksGeneratedKey, onlyCurrentWave);
	}

	public int GetTrucksGeneratedCount(BulletPool.BulletType type, bool onlyCurrentWave)
	{
		// Builds the key exactly as AddTruckGenerated does, so per-type counts line up.
		string statKey = type + TrucksGeneratedKey;
		return GetCount(statKey, onlyCurrentWave);
	}

	public int GetTrucksCollectedCount(bool onlyCurrentWave)
	{
		return GetCount(TotalTrucksCollectedKey, onlyCurrentWave);
	}

	public int GetTrucksCollectedCount(BulletPool.BulletType type, bool onlyCurrentWave)
	{
		string statKey = type + TrucksCollectedKey;
		return GetCount(statKey, onlyCurrentWave);
	}

	public int GetWallDamage(bool onlyCurrentWave)
	{
		return GetCount(WallDamageKey, onlyCurrentWave);
	}

	public int GetSpiderMamaPerfectCount(bool onlyCurrentWave)
	{
		return GetCount(SpiderMamaPerfectKey, onlyCurrentWave);
	}

	public int GetBigGunCratesCollected(bool onlyCurrentWave)
	{
		return GetCount(BigGunCratesKey, onlyCurrentWave);
	}

	public int GetSpecialAbilityCratesCollected(bool onlyCurrentWave)
	{
		return GetCount(SpecialAbilitiesCratesKey, onlyCurrentWave);
	}

	public int GetGunFacOpeningCount(bool onlyCurrentWave)
	{
		return GetCount(GunFactoryOpenedKey, onlyCurrentWave);
	}

	public int GetGreenCellDuplicationCount(bool onlyCurrentWave)
	{
		return GetCount(GreenCellDuplications, onlyCurrentWave);
	}

	public int GetHiddenJellyfishKillCount(bool onlyCurrentWave)
	{
		return GetCount(HiddenJellyfishKillsKey, onlyCurrentWave);
	}

	private void FireStatsUpdatedEvent(string statKey, int previousTotalValue, int newTotalValue, int previousGameValue, int newGameValue)
	{
		// Handlers run synchronously inside each Add call.
		if (OnStatsUpdated != null)
		{
			OnStatsUpdated(statKey, previousTotalValue, newTotalValue, previousGameValue, newGameValue);
		}
	}

	public event StatsUpdatedEvent OnStatsUpdated;

	/// <summary>
	/// Stats is a plain class, so Unity never calls this by itself; it saves only when called.
	/// </summary>
	public void OnDestroy()
	{
		Save();
	}
}
