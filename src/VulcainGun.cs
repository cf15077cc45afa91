using System.Collections;
using Assets.Props.Player;
using UnityEngine;

/// <summary>
/// VULCAIN_GUN : une rafale de balles depuis la bouche du vaisseau.
/// </summary>
public class VulcainGun : ABigGun
{
	public GameObject BulletPrefab;
	public int BulletsPerBurst;
	public float TimeBetweenBullets;

	protected override void Shoot()
	{
		StartCoroutine(Burst());
	}

	private IEnumerator Burst()
	{
		for (int i = 0; i < BulletsPerBurst; i++)
		{
			Instantiate(BulletPrefab, SpaceShip.Instance.Muzzle.position, Quaternion.identity);
			yield return new WaitForSeconds(TimeBetweenBullets);
		}
	}
}
