/*
 * Stores the chosen big gun and special ability in PlayerPrefs as enum names. Equip writes both
 * names and saves them. The static getters parse the names back and give null until a value has
 * been stored.
 */
using UnityEngine;

/// <summary>
/// Garde l'arme lourde et la capacité spéciale choisies ; le vaisseau les lit en jeu.
/// </summary>
public class EquippedWeaponPanel : MonoBehaviour
{
	private const string BigGunKey = "EquippedBigGun";
	private const string SpecialAbilityKey = "EquippedSpecialAbility";

	public static EquippedWeaponPanel Instance { get; private set; }

	public static ABigGun.BigGunType? EquippedBigGun
	{
		get
		{
			if (!PlayerPrefs.HasKey(BigGunKey))
				return null;
			// Enum.Parse throws if the stored name matches no BigGunType member.
			return (ABigGun.BigGunType)System.Enum.Parse(typeof(ABigGun.BigGunType), PlayerPrefs.GetString(BigGunKey));
		}
	}

	public static ASpecialAbility.SpecialAbilities? EquippedSpecialAbility
	{
		get
		{
			if (!PlayerPrefs.HasKey(SpecialAbilityKey))
				return null;
			return (ASpecialAbility.SpecialAbilities)System.Enum.Parse(typeof(ASpecialAbility.SpecialAbilities), PlayerPrefs.GetString(SpecialAbilityKey));
		}
	}

	private void Awake()
	{
		Instance = this;
	}

	public void Equip(ABigGun.BigGunType bigGun, ASpecialAbility.SpecialAbilities specialAbility)
	{
		PlayerPrefs.SetString(BigGunKey, bigGun.ToString());
		PlayerPrefs.SetString(SpecialAbilityKey, specialAbility.ToString());
		// Writes the prefs to disk now instead of waiting for the application to quit.
		PlayerPrefs.Save();
	}
}
