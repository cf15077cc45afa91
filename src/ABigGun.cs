using Assets.Props.Player;
using UnityEngine;

/// <summary>
/// Arme lourde du vaisseau, à munitions limitées (Rounds), tirée par son bouton.
/// </summary>
public abstract class ABigGun : MonoBehaviour
{
	public enum BigGunType
	{
		VULCAIN_GUN,
	}

	public BigGunType Type;

	public int MaxRounds;

	public int Rounds { get; protected set; }

	protected void Start()
	{
		Rounds = MaxRounds;
	}

	// Appelé par le bouton de l'arme.
	public void Fire()
	{
		if (Rounds <= 0 || SpaceShip.Instance.IsLocked)
			return;

		Rounds--;
		Shoot();
	}

	protected abstract void Shoot();
}
