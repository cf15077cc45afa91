using System.Collections.Generic;
using Assets.Props.Player;
using UnityEngine;

/// <summary>
/// Débris aspirables : tombent, ou sont aspirés vers le vaisseau connecté qui les recycle.
/// </summary>
public abstract class AGarbage : MonoBehaviour
{
	public static readonly List<AGarbage> AllGarbages = new List<AGarbage>();

	/// <summary>
	/// faux si le vaisseau l'attrape même déconnecté.
	/// </summary>
	protected virtual bool NeedsConnection
	{
		get { return true; }
	}

	protected void OnEnable()
	{
		AllGarbages.Add(this);
	}

	protected void OnDisable()
	{
		AllGarbages.Remove(this);
	}

	protected void FixedUpdate()
	{
		if (RotatingGravity.Instance == null)
			return;

		Vector2 force = RotatingGravity.Instance.VaccumForce;
		// Switched off (tutorial), the vacuum pulls nothing: scraps fall as when the phone is flat.
		if (Mathf.Abs(force.x) > 0.001f && RotatingGravity.Instance.enabled)
		{
			Vector2 towardsShip = SpaceShip.Instance.transform.position - transform.position;
			force = towardsShip.normalized * Mathf.Abs(force.x);
		}
		else
		{
			force = new Vector2(0, -force.y);
		}
		GetComponent<Rigidbody2D>().AddForce(force);
	}

	protected void OnTriggerEnter2D(Collider2D other)
	{
		if (other.tag != "Player" || (NeedsConnection && !SpaceShip.Instance.IsConnected))
			return;

		Recycler.Instance.Recycle(this);
		Destroy(gameObject);
	}
}
