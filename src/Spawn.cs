/*
 * Spawns the enemies for one spawner object. SpawnSeveral acts only on messages whose EnemyName
 * matches this GameObject's name. It creates every enemy at once as an inactive child, and
 * SpawnOneDelayed releases each one after its wait. Pending releases stay in _waitingToSpawn, so
 * ResumeSpawning can restart them after StopSpawning or after the object is disabled.
 * YAMGEnemiesSpawn is told EnemyCreated when an enemy is made and EnemySpawned when it is
 * released.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Spawn : MonoBehaviour
{
	public GameObject LowerBound;
	public GameObject UpperBound;
	public GameObject[] Items;

	/// <summary>
	/// This is a class, so the Wait counted down by one coroutine stays reduced when a later
	/// coroutine resumes it.
	/// </summary>
	protected class SpawnArgs
	{
		public float Wait;
		public GameObject Item;
	}

	public struct SpawnMessage
	{
		public string EnemyName;
		public int EnemyLevel;
		public GameObject Pattern;
		public int Quantity;
		public float Start;
		public float End;
	}

	private List<SpawnArgs> _waitingToSpawn;

	private void Awake()
	{
		_waitingToSpawn = new List<SpawnArgs>();
	}

	protected void Start()
	{
        YAMGEnemiesSpawn.Instance.OnStopSpawnRequested += StopSpawning;
        YAMGEnemiesSpawn.Instance.OnResumeSpawnRequested += ResumeSpawning;
	}

	void OnDrawGizmos()
	{
		if (LowerBound != null && UpperBound != null)
		{
			Gizmos.DrawLine(LowerBound.transform.position, UpperBound.transform.position);
		}
	}

	public virtual void SpawnSeveral(SpawnMessage m)
	{

		// The name comparison ignores case, using the current culture.
		if (!String.Equals(m.EnemyName, gameObject.name, StringComparison.CurrentCultureIgnoreCase))
		{
			return;
		}

		if (m.Pattern != null)
		{
			// One enemy per child of the pattern, placed at the child's position; all are released
			// together after m.Start.
			for (int i = 0; i < m.Pattern.transform.childCount; i++)
			{
				var spawned = SpawnOne(m.EnemyLevel, m.Pattern.transform.GetChild(i).transform.position);
				spawned.SetActive(false);

				var delayedArgs = new SpawnArgs() { Item = spawned, Wait = m.Start };
				_waitingToSpawn.Add(delayedArgs);
				StartCoroutine(SpawnOneDelayed(delayedArgs));
			}
		}
		else
		{
			// Spreads releases evenly inside the interval: Start 0, End 5 and Quantity 4 give
			// offset 1 and waits of 1, 2, 3 and 4.
			var offset = (m.End - m.Start)/(m.Quantity + 1);

			for (int i = 1; i <= m.Quantity; ++i)
			{
				var spawned = SpawnOne(m.EnemyLevel);
				spawned.SetActive(false);

                var delayedArgs = new SpawnArgs() { Item = spawned, Wait = m.Start + offset * i };
				_waitingToSpawn.Add(delayedArgs);
                StartCoroutine(SpawnOneDelayed(delayedArgs));
			}
		}
	}

	public void SpawnOne()
	{
		SpawnOne(0);
	}

	protected virtual GameObject SpawnOne(int index, Vector3? position = null)
	{
		// index picks the prefab and also becomes each enemy's Level.
		var spawned = Instantiate(Items[index]);
		var enemy = spawned.GetComponent<Enemy>();
		if (enemy != null)
		{
			enemy.Level = index;
		}
		else
		{
			var childEnemies = spawned.GetComponentsInChildren<Enemy>();

			foreach (var childEnemy in childEnemies)
			{
				childEnemy.Level = index;
			}
		}


		spawned.transform.position = position.HasValue ? position.Value : SpawnLocation();
		// Parenting the enemy here is what lets CancelAndKillSpawn find it.
		spawned.transform.parent = transform;

		YAMGEnemiesSpawn.Instance.EnemyCreated(enemy);

		return spawned;
	}

	protected IEnumerator SpawnOneDelayed(SpawnArgs args)
	{
		while (args.Wait > 0.0f)
		{
			// Waits in fixed-update steps, so the delay follows physics time.
			yield return new WaitForFixedUpdate();
			args.Wait -= Time.fixedDeltaTime;
		}

        YAMGEnemiesSpawn.Instance.EnemySpawned();

		_waitingToSpawn.Remove(args);

		args.Item.SetActive(true);
		
	}

    public void CancelAndKillSpawn()
    {
        _waitingToSpawn.Clear();

		for (var i = 0; i < transform.childCount; i++)
		{
			var takeHits = transform.GetChild(i).GetComponentsInChildren<ExplodingPiecesEnemy>(true);

			if(takeHits.Length == 0)
				continue;

			foreach (var hit in takeHits)
			{
				//ignore dead enemy
				if (hit.gameObject.activeSelf && hit.HitPoints <= 0)
					continue;

				// Damage equal to the remaining hit points brings them to zero and kills the
				// enemy.
				hit.Touched(hit.HitPoints);

				// Enemies that are still inactive were never released, so they are reported as
				// spawned here.
				if(!hit.gameObject.activeSelf)
					YAMGEnemiesSpawn.Instance.EnemySpawned();
			}

		}

        StopAllCoroutines();
    }

	private void OnEnable()
	{
		// Unity stops an object's coroutines when it is deactivated, so pending releases start
		// again when it is enabled.
		ResumeSpawning();
	}

	private void ResumeSpawning()
	{
		foreach (var spawnArgs in _waitingToSpawn)
		{
			StartCoroutine("SpawnOneDelayed", spawnArgs);
		}
	}

	private void StopSpawning()
	{
		StopAllCoroutines();
	}

	protected virtual Vector3 SpawnLocation()
	{
		var diff = UpperBound.transform.position - LowerBound.transform.position;
		// A uniformly random point on the segment between the two bounds.
		return LowerBound.transform.position + diff * UnityEngine.Random.value;
	}

    private void OnDestroy()
    {
        if (YAMGEnemiesSpawn.Instance != null)
        {
            YAMGEnemiesSpawn.Instance.OnStopSpawnRequested -= StopSpawning;
            YAMGEnemiesSpawn.Instance.OnResumeSpawnRequested -= ResumeSpawning;
        }
    }
}
