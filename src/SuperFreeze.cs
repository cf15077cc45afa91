using UnityEngine;

/// <summary>
/// Fige les ennemis un moment : le temps de traversée de l'écran est multiplié, puis rétabli.
/// </summary>
public class SuperFreeze : ASpecialAbility
{
	public delegate void FreezeEvent(Enemy[] frozenEnemies);

	public static event FreezeEvent OnFreeze;

	public float Duration;

	/// <summary>
	/// facteur appliqué au temps de traversée pendant le gel.
	/// </summary>
	public float SlowFactor;

	private bool _frozen;
	private float _previousTravelTime;

	protected override void Act()
	{
		if (!_frozen)
			_previousTravelTime = Enemy.MoskitoTravelTime;
		_frozen = true;

		Enemy.MoskitoTravelTime = _previousTravelTime * SlowFactor;
		var enemies = FindObjectsOfType<Enemy>();
		foreach (var enemy in enemies)
			enemy.RecomputeSpeed();

		if (OnFreeze != null)
			OnFreeze(enemies);

		CancelInvoke("Unfreeze");
		Invoke("Unfreeze", Duration);
	}

	private void Unfreeze()
	{
		_frozen = false;
		Enemy.MoskitoTravelTime = _previousTravelTime;
		foreach (var enemy in FindObjectsOfType<Enemy>())
			enemy.RecomputeSpeed();
	}
}
