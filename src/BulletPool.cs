using UnityEngine;

/// <summary>
/// Les types de munitions et le prefab tiré pour chacun.
/// </summary>
public class BulletPool : MonoBehaviour
{
	public enum BulletType
	{
		Normal,
		Explosive,
		Laser,
		Tesla,
	}

	public static BulletPool Instance { get; private set; }

	/// <summary>
	/// un prefab par type, dans l'ordre de BulletType.
	/// </summary>
	public GameObject[] Prefabs;

	private void Awake()
	{
		Instance = this;
	}

	public GameObject Get(BulletType type, Vector3 position)
	{
		return Instantiate(Prefabs[(int)type], position, Quaternion.identity);
	}
}
