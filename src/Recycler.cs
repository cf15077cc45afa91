using UnityEngine;

/// <summary>
/// Munitions du vaisseau : en donne une par tir, et recycle les débris en munitions et métal.
/// </summary>
public class Recycler : MonoBehaviour
{
	public delegate void AmmoEvent();

	public delegate void AmmoTypeChangedEvent(BulletPool.BulletType type, Color color);

	public event AmmoEvent OnAmmoEmpty;

	public event AmmoEvent OnAmmoReloaded;

	public event AmmoTypeChangedEvent OnAmmoTypeChanged;

	public static Recycler Instance { get; private set; }

	public int MaxAmmo;

	/// <summary>
	/// force d'aspiration donnée au RotatingGravity.
	/// </summary>
	public float VacuumStrength;

	public int Ammo { get; private set; }

	public BulletPool.BulletType CurrentType { get; private set; }

	private bool _infiniteAmmo;

	private void Awake()
	{
		Instance = this;
	}

	private void Start()
	{
		Ammo = MaxAmmo;
		if (RotatingGravity.Instance != null)
			RotatingGravity.Instance.VacuumStrength = VacuumStrength;
	}

	public void SetInfiniteAmmo()
	{
		_infiniteAmmo = true;
	}

	/// <summary>
	/// Vrai si une munition est disponible pour un tir.
	/// </summary>
	public bool GiveRound()
	{
		if (_infiniteAmmo)
			return true;
		if (Ammo <= 0)
			return false;

		Ammo--;
		if (Ammo == 0)
		{
			Stats.Instance.AddZeroAmmo();
			if (OnAmmoEmpty != null)
				OnAmmoEmpty();
		}
		return true;
	}

	public void Recycle(AGarbage garbage)
	{
		AmmoGarbage scraps = garbage as AmmoGarbage;
		if (scraps != null)
		{
			Ammo = Mathf.Min(MaxAmmo, Ammo + scraps.NbAmmo);
			Story.Instance.MetalAvailable += scraps.NbMetalFragment;
			Stats.Instance.AddMetal(scraps.NbMetalFragment);
			Stats.Instance.AddAmmoCollected(scraps.NbAmmo);
			if (OnAmmoReloaded != null)
				OnAmmoReloaded();
		}

		AmmoTruck truck = garbage as AmmoTruck;
		if (truck != null)
		{
			CurrentType = truck.Type;
			Stats.Instance.AddTruckCollected(truck.Type);
			if (OnAmmoTypeChanged != null)
				OnAmmoTypeChanged(truck.Type, truck.Color);
		}
	}
}
