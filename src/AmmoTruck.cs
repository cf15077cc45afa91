using UnityEngine;

/// <summary>
/// Camion de munitions : attrapé par le vaisseau, il change le type de munitions.
/// </summary>
public class AmmoTruck : AGarbage
{
	public BulletPool.BulletType Type;

	public Color Color;

	protected override bool NeedsConnection
	{
		get { return false; }
	}

	private void Start()
	{
		Stats.Instance.AddTruckGenerated(Type);
	}
}
