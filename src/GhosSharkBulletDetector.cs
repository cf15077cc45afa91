/*
 * Makes a GhostShark dodge lasers. A laser entering this trigger box makes the shark move, after
 * which dodging is locked for DodgeLockTime seconds. Jamming or freezing stops the shark and
 * removes this component 0.1 s later.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider2D))]
public class GhosSharkBulletDetector : MonoBehaviour
{
	public GhostShark GhostSharkBehaviour;
	public float DodgeLockTime;

	private bool _canDodge = true;

	private void Start()
	{
		Jammer.OnJammed += Jammed;
		SuperFreeze.OnFreeze += Frozen;
	}

	private void OnTriggerEnter2D(Collider2D other)
	{
		if (_canDodge && other.tag == "laser")
		{
			GhostSharkBehaviour.Move();
			SetDodgeLock();
		}
	}

	private void SetDodgeLock()
	{
		_canDodge = false;
		// RemoveDodgeLock is called by name, so renaming that method stops the lock from ever
		// being removed.
		Invoke("RemoveDodgeLock", DodgeLockTime);
	}

	private void RemoveDodgeLock()
	{
		_canDodge = true;
	}

	private void Frozen(Enemy[] frozenEnemies)
	{
		Jammed();
	}

	private void Jammed()
	{
		GhostSharkBehaviour.CanMove = false;
		_canDodge = false;
		Destroy(this, 0.1f);
	}

	private void OnDestroy()
	{
		Jammer.OnJammed -= Jammed;
		SuperFreeze.OnFreeze -= Frozen;
	}

}
