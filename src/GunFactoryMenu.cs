using UnityEngine;

/// <summary>
/// The gun factory's two panels: upgrades and weapons, one shown at a time.
/// </summary>
public class GunFactoryMenu : MonoBehaviour
{
	public MenuSimplePositioner UpgradesMenu;
	public MenuSimplePositioner WeaponsMenu;

	public void GoToUpgradesMenu(bool now)
	{
		Switch(UpgradesMenu, WeaponsMenu, now);
	}

	public void GoToWeaponsMenu(bool now)
	{
		Switch(WeaponsMenu, UpgradesMenu, now);
	}

	void Switch(MenuSimplePositioner shown, MenuSimplePositioner hidden, bool now)
	{
		if (now)
		{
			shown.ShowNow();
		}
		else
		{
			shown.Show();
		}
		hidden.Hide();
	}
}
