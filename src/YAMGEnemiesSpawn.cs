/*
 * Runs a level's waves: once the story is loaded, it turns each wave of the selected level into a
 * SpawnMessage and sends it to every Spawn in the scene. A counter of enemies still to come goes
 * up on EnemyWaitingToSpawn and EnemyCreated and down on EnemySpawned. Update raises OnSpawnsEmpty
 * when that counter is zero and no Enemy is left. Stop and resume requests are only passed on as
 * events.
 */
using Boomlagoon.JSON;
using UnityEngine;

/// <summary>
/// The level's wave director: sends the selected level's waves to the spawners and counts the enemies still to come.
/// OnSpawnsEmpty is raised once when none is still to come and none is left alive after the waves began.
/// </summary>
public class YAMGEnemiesSpawn : MonoBehaviour
{
	public delegate void SpawnEvent();
	public event SpawnEvent OnSpawnsEmpty;
	public event SpawnEvent OnStopSpawnRequested;
	public event SpawnEvent OnResumeSpawnRequested;

	public static YAMGEnemiesSpawn Instance { private set; get; }

	private int _enemiesToCome;
	private bool _wavesBegun;
	private bool _spawnsEmptyRaised;

	private void Awake()
	{
		Instance = this;
	}

	private void Start()
	{
		Story.OnStoryLoaded += StoryLoaded;
		// The story may have loaded before this Start ran and already fired its event; in that
		// case the waves start here.
		if (Story.Instance != null && Story.Instance.StoryLoaded)
		{
			StartWaves();
		}
	}

	private void OnDestroy()
	{
		Story.OnStoryLoaded -= StoryLoaded;
	}

	private void StoryLoaded(JSONObject json)
	{
		StartWaves();
	}

	public void ReloadLevel()
	{
		CancelAndKillSpawns();
		StartWaves();
	}

	private void StartWaves()
	{
		_wavesBegun = true;
		// Cleared so that ReloadLevel can raise OnSpawnsEmpty again.
		_spawnsEmptyRaised = false;

		var level = Story.Instance.FindLevel(LevelSelector.SelectedLevel);
		// _wavesBegun is already set here, so a level without waves raises OnSpawnsEmpty on the
		// next Update once no Enemy is found.
		if (level == null || !level.ContainsKey("waves"))
		{
			return;
		}

		foreach (var wave in level.GetArray("waves"))
		{
			SendToSpawners(new Spawn.SpawnMessage()
			{
				EnemyName = wave.Obj["enemy"].Str,
				EnemyLevel = (int)wave.Obj["level"].Number,
				Quantity = (int)wave.Obj["quantity"].Number,
				Start = (float)wave.Obj["start"].Number,
				End = (float)wave.Obj["end"].Number
			});
		}
	}

	public void SpawnEnemies(string enemyName, int quantity, float start, float end)
	{
		// EnemyLevel is not set here, unlike in StartWaves.
		SendToSpawners(new Spawn.SpawnMessage() { EnemyName = enemyName, Quantity = quantity, Start = start, End = end });
	}

	private void SendToSpawners(Spawn.SpawnMessage message)
	{
		foreach (var spawner in FindObjectsOfType<Spawn>())
		{
			spawner.SpawnSeveral(message);
		}
	}

	public void EnemyCreated(Enemy enemy)
	{
		_enemiesToCome++;
	}

	public void EnemyWaitingToSpawn()
	{
		_enemiesToCome++;
	}

	public void EnemySpawned()
	{
		_enemiesToCome--;
	}

	public void RequestSpawnStop()
	{
		if (OnStopSpawnRequested != null)
		{
			OnStopSpawnRequested();
		}
	}

	public void RequestSpawnResume()
	{
		if (OnResumeSpawnRequested != null)
		{
			OnResumeSpawnRequested();
		}
	}

	public void CancelAndKillSpawns()
	{
		foreach (var spawner in FindObjectsOfType<Spawn>())
		{
			spawner.CancelAndKillSpawn();
		}
	}

	private void Update()
	{
		// Example: with 3 enemies waiting, nothing fires; after three EnemySpawned calls and the
		// last kill, the event fires once.
		if (!_wavesBegun || _spawnsEmptyRaised || _enemiesToCome > 0 || FindObjectOfType<Enemy>() != null)
		{
			return;
		}

		_spawnsEmptyRaised = true;
		if (OnSpawnsEmpty != null)
		{
			OnSpawnsEmpty();
		}
	}
}
