using System.Linq;
using UnityEngine;

/// <summary>
/// Arc électrique : frappe les ennemis les plus proches à sa portée.
/// </summary>
public class TeslaGun : MonoBehaviour
{
	public event Bullet.DamageDealtEvent OnDamageDealt;

	public float Damage;

	public float Reach;

	/// <summary>
	/// nombre d'ennemis frappés au plus.
	/// </summary>
	public int Targets;

	public float Duration;

	private bool _struck;

	private void Start()
	{
		Destroy(gameObject, Duration);
	}

	// après les Start, pour que les bonus soient abonnés
	private void Update()
	{
		if (_struck)
			return;
		_struck = true;

		var targets = FindObjectsOfType<TakeHits>()
			.Where(t => t.HitPoints > 0 && Vector3.Distance(t.transform.position, transform.position) <= Reach)
			.OrderBy(t => Vector3.Distance(t.transform.position, transform.position))
			.Take(Targets)
			.ToArray();

		foreach (var thing in targets)
		{
			float dealt = thing.Touched(Damage);
			if (OnDamageDealt != null)
				OnDamageDealt(thing, dealt);
		}
	}
}
