/*
 * Spawns narvals in four groups that alternate between 10% and 90% of the way from the lower bound
 * to the upper bound.
 */
using UnityEngine;

public class NarvalSpawner : Spawn
{
	int _quantity;
	private int _spawnPhase;
	private int _spawned;


	public void SpawnNarvals()
	{
		var narvalMessage = new SpawnMessage()
		{
			Quantity = 20, Start = 0, End = 5.0f, EnemyLevel = 0, Pattern = null

		};
		SpawnSeveral(narvalMessage);
	}

	public override void SpawnSeveral(SpawnMessage m)
	{
		_quantity = m.Quantity;
		_spawned = 0;
		_spawnPhase = 0;
		base.SpawnSeveral(m);
	}

	protected override GameObject SpawnOne(int index, Vector3? position)
	{
		var phaseSize = _quantity/4;

		var spawned = base.SpawnOne(index, position);
		_spawned++;
		// base.SpawnOne reads SpawnLocation before this count rises. With 20 narvals (phaseSize
		// 5), numbers 1–5 and 11–15 get phases 0 and 2 (10%), and numbers 6–10 and 16–20 get
		// phases 1 and 3 (90%). With fewer than 4, each spawn switches side.
		_spawnPhase = phaseSize == 0 ? _spawned : _spawned/phaseSize;
		
		return spawned;
	}

	protected override Vector3 SpawnLocation()
	{
		var diff = UpperBound.transform.position - LowerBound.transform.position;
		var lerpScale = _spawnPhase%2 == 0 ? 0.1f : 0.9f;

		return LowerBound.transform.position + diff*lerpScale;
	}
}
