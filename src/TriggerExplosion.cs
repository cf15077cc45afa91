using UnityEngine;

/// <summary>
/// Explosion : inflige ses dommages à tout ce qui peut être touché dans son rayon.
/// </summary>
public class TriggerExplosion : MonoBehaviour
{
	public event Bullet.DamageDealtEvent OnDamageDealt;

	public float Damage;

	public float Radius;

	public void Boom()
	{
		foreach (var thing in FindObjectsOfType<TakeHits>())
		{
			if (thing.gameObject == gameObject || thing.HitPoints <= 0
				|| Vector3.Distance(thing.transform.position, transform.position) > Radius)
				continue;

			float dealt = thing.Touched(Damage);
			if (OnDamageDealt != null)
				OnDamageDealt(thing, dealt);
		}
	}
}
