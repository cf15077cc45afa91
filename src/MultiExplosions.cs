/*
 * Plays a burst of explosions at random points inside ExplosionBox's bounds over
 * ExplosionsDuration seconds, then destroys itself. The first explosion uses Explosions[0]. Later
 * ones pick a random prefab and, if EnableRotation is set, a random angle about z.
 */
using UnityEngine;

public class MultiExplosions : MonoBehaviour
{

	public GameObject[] Explosions;
	public Collider2D ExplosionBox;
	public float ExplosionsDuration;
	public int NumberOfExplosions;
	public bool EnableRotation;
	public bool PivotForWallExplosions;

	private void Start()
	{
		Destroy(gameObject, ExplosionsDuration);
		Instantiate(Explosions[0], GetRandomLocation(), GetRandomRotation());

		Invoke("CreateExplosion", 0.05f);

		// Together with the three fixed explosions this makes NumberOfExplosions in all; for
		// example, 6 gives i = 2, 3 and 4. Below 3, the three fixed explosions are still made.
		for (var i = 2; i < NumberOfExplosions - 1; i++)
		{
			Invoke("CreateExplosion", Random.value * ExplosionsDuration);
		}

		Invoke("CreateExplosion", ExplosionsDuration);
	}

	private void CreateExplosion()
	{
		// Unity's null check also catches a collider that has been destroyed.
		if (ExplosionBox == null)
			return;

		var number = Random.Range(0, Explosions.Length);
		Instantiate(Explosions[number], GetRandomLocation(), GetRandomRotation());
	}

	private Vector3 GetRandomLocation()
	{
		var left = ExplosionBox.bounds.center.x - ExplosionBox.bounds.extents.x;
		var right = ExplosionBox.bounds.center.x + ExplosionBox.bounds.extents.x;
		var top = ExplosionBox.bounds.center.y + ExplosionBox.bounds.extents.y;
		var bottom = ExplosionBox.bounds.center.y - ExplosionBox.bounds.extents.y;

		return new Vector3(Random.Range(left, right), Random.Range(bottom, top), transform.position.z);
	}

	private Quaternion GetRandomRotation()
	{
		if (!EnableRotation)
			return Quaternion.identity;

		var angle = Random.Range(0f, 360f);

		return Quaternion.Euler(new Vector3(0, 0, angle));
	}
}
