using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// An enemy that blows up and leaves scraps when it dies.
/// </summary>
public class ExplodingPiecesEnemy : Enemy
{
	public GameObject ScrapPrefab;
	public int NumberOfPieces;
	public GameObject Explosion;

	/// <summary>
	/// Explosion already made, used instead of the prefab when set.
	/// </summary>
	[HideInInspector]
	public GameObject PreInstanciatedExplosion;

	public bool ScaleAndRotateExplosion = true;

	protected LinkedList<GameObject> Pieces = new LinkedList<GameObject>();

	protected override void Start()
	{
		base.Start();

		for (var i = 0; i < NumberOfPieces; i++)
		{
			var piece = Instantiate(ScrapPrefab);
			piece.SetActive(false);
			Pieces.AddLast(piece);
		}
	}

	public static Quaternion GetRandomRotation(float min, float max)
	{
		return Quaternion.Euler(0, 0, Random.Range(min, max));
	}

	protected override void _doDie()
	{
		foreach (var piece in Pieces)
		{
			piece.transform.position = transform.position;
			piece.SetActive(true);
		}
		Pieces.Clear();

		Explode();
		base._doDie();
	}

	/// <summary>
	/// Blown up against the wall: no scraps, no kill.
	/// </summary>
	public virtual void WallTouched()
	{
		foreach (var piece in Pieces)
		{
			Destroy(piece);
		}
		Pieces.Clear();

		Explode();
		Destroy(gameObject);
	}

	private void Explode()
	{
		var explosion = PreInstanciatedExplosion;
		if (explosion == null)
		{
			if (Explosion == null)
				return;
			explosion = Instantiate(Explosion);
		}

		explosion.transform.position = transform.position;
		if (ScaleAndRotateExplosion)
		{
			explosion.transform.rotation = GetRandomRotation(0, 360);
			explosion.transform.localScale *= Random.Range(0.8f, 1.2f);
		}
	}
}
