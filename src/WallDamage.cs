using UnityEngine;

/// <summary>
/// The wall's look for its health.
/// </summary>
public class WallDamage : MonoBehaviour
{
	/// <summary>
	/// From intact to destroyed.
	/// </summary>
	public Sprite[] DamageSprites;

	private SpriteRenderer _renderer;

	private void Awake()
	{
		_renderer = GetComponent<SpriteRenderer>();
	}

	/// <summary>
	/// health from 0 to 100.
	/// </summary>
	public void SetHealth(int health)
	{
		var index = (100 - health) * (DamageSprites.Length - 1) / 100;
		_renderer.sprite = DamageSprites[index];
	}
}
