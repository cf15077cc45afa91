using UnityEngine;

/// <summary>
/// Capacité spéciale du vaisseau, à charges limitées (Rounds), utilisée par son bouton.
/// </summary>
public abstract class ASpecialAbility : MonoBehaviour
{
	public enum SpecialAbilities
	{
		TIMEFREEZE,
		JAMMER,
	}

	public SpecialAbilities Type;

	public int MaxRounds;

	public int Rounds { get; protected set; }

	protected void Start()
	{
		Rounds = MaxRounds;
	}

	// Appelé par le bouton de la capacité.
	public void Use()
	{
		if (Rounds <= 0)
			return;

		Rounds--;
		Act();
	}

	protected abstract void Act();
}
