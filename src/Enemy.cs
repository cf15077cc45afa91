using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// An enemy crossing the screen from right to left towards the wall.
/// </summary>
public class Enemy : TakeHits
{
	public enum EnemiesTypes
	{
		None,
		BossBullet,
		Rhino,
		Narval,
		Toktok,
		GhostShark,
		SpiderMama,
		SpiderBaby,
		LittleGirl,
		GreenCell,
		Jellyfish,
		BigEnemy,
		BigShell,
		Moskitor,
	}

	/// <summary>
	/// Seconds an enemy of factor 1 takes to cross the screen.
	/// </summary>
	public static readonly float OriginalMoskitoTravelTime = 10f;

	/// <summary>
	/// The crossing time in force now (the time freeze changes it).
	/// </summary>
	public static float MoskitoTravelTime = OriginalMoskitoTravelTime;

	public EnemiesTypes Type;

	/// <summary>
	/// Set by the spawner.
	/// </summary>
	[HideInInspector]
	public int Level;

	/// <summary>
	/// What the base loses when the enemy reaches it.
	/// </summary>
	public float DamageDealtOnImpact;

	/// <summary>
	/// Speed relative to an enemy of factor 1 (0 = still).
	/// </summary>
	public float ScreenTravelTimeFactor;

	private readonly List<Coroutine> _myCoroutines = new List<Coroutine>();

	protected override void Start()
	{
		base.Start();
		RecomputeSpeed();
	}

	public virtual void RecomputeSpeed()
	{
		var screenWidth = Camera.main.orthographicSize * Camera.main.aspect * 2;

		GetComponent<Rigidbody2D>().velocity = new Vector2(ScreenTravelTimeFactor * -1 * screenWidth / MoskitoTravelTime, 0);
	}

	protected override void _doDie()
	{
		Stats.Instance.AddKill(Type, Level, MaxHitPoints());
		base._doDie();
	}

	/// <summary>
	/// A coroutine that StopMyCoroutines stops, leaving the others running.
	/// </summary>
	protected Coroutine StartMyCoroutine(IEnumerator routine)
	{
		var coroutine = StartCoroutine(routine);
		_myCoroutines.Add(coroutine);
		return coroutine;
	}

	protected void StopMyCoroutines()
	{
		foreach (var coroutine in _myCoroutines)
		{
			if (coroutine != null)
				StopCoroutine(coroutine);
		}
		_myCoroutines.Clear();
	}
}
