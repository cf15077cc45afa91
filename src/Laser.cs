using UnityEngine;

/// <summary>
/// Rayon partant vers la droite : chaque frame de sa vie, blesse chaque ennemi qu'il couvre.
/// </summary>
public class Laser : MonoBehaviour
{
	public delegate void DamageFrameEndedEvent();

	public event Bullet.DamageDealtEvent OnDamageDealt;

	public event DamageFrameEndedEvent OnDamageFrameEnded;

	public float DamagePerSecond;

	/// <summary>
	/// épaisseur du rayon.
	/// </summary>
	public float Width;

	public float Duration;

	private void Start()
	{
		Destroy(gameObject, Duration);
	}

	private void Update()
	{
		foreach (var thing in FindObjectsOfType<TakeHits>())
		{
			var p = thing.transform.position;
			if (thing.HitPoints <= 0 || p.x < transform.position.x || Mathf.Abs(p.y - transform.position.y) > Width / 2)
				continue;

			float dealt = thing.Touched(DamagePerSecond * Time.deltaTime);
			if (OnDamageDealt != null)
				OnDamageDealt(thing, dealt);
		}

		if (OnDamageFrameEnded != null)
			OnDamageFrameEnded();
	}
}
