/*
 * A player shot fired rightwards at Speed that feeds Stats: one shot at Start, one hit on its
 * first contact with a living TakeHits, and one miss if it leaves the camera view without hitting
 * anything. A thing that bounces bullets sends it straight away from that thing's centre at the
 * same speed. Any other hit sets off its TriggerExplosion, if it has one, and destroys the bullet.
 */
using UnityEngine;

/// <summary>
/// Tir du joueur (tag "laser") : part loin du mur, touche les ennemis, rebondit sur les boucliers.
/// </summary>
public class Bullet : MonoBehaviour
{
	public delegate void DamageDealtEvent(TakeHits thing, float damage);

	public delegate void BounceEvent();

	public event DamageDealtEvent OnDamageDealt;

	public event BounceEvent OnBounce;

	public float Damage;

	public float Speed;

	private Rigidbody2D _body;
	private bool _hasHit;
	private bool _gone;

	private void Start()
	{
		_body = GetComponent<Rigidbody2D>();
		_body.velocity = new Vector2(Speed, 0);
		Stats.Instance.AddShot();
	}

	private void Update()
	{
		var viewport = Camera.main.WorldToViewportPoint(transform.position);
		if (viewport.x >= 0 && viewport.x <= 1 && viewport.y >= 0 && viewport.y <= 1)
			return;

		if (!_hasHit)
			Stats.Instance.AddMiss();
		Gone();
	}

	private void OnTriggerEnter2D(Collider2D other)
	{
		TakeHits thing = other.GetComponent<TakeHits>();
		// _gone stops a bullet that is already being destroyed from hitting again before Destroy
		// takes effect.
		if (_gone || thing == null || thing.HitPoints <= 0)
			return;

		// A bouncing bullet can touch several things, but it counts as only one hit.
		if (!_hasHit)
			Stats.Instance.AddHit();
		_hasHit = true;

		float dealt = thing.Touched(Damage);
		if (OnDamageDealt != null)
			OnDamageDealt(thing, dealt);

		if (thing.BounceBullets)
		{
			// repart à l'opposé du centre de la chose touchée
			Vector2 away = transform.position - thing.transform.position;
			// Example: a bullet at (3,1) that hits a shield at (2,1) leaves along (1,0).
			_body.velocity = away.normalized * _body.velocity.magnitude;
			if (OnBounce != null)
				OnBounce();
			return;
		}

		TriggerExplosion explosion = GetComponent<TriggerExplosion>();
		if (explosion)
			explosion.Boom();
		Gone();
	}

	private void Gone()
	{
		_gone = true;
		Destroy(gameObject);
	}
}
