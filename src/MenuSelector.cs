/*
 * Drives the main menu scene. It plays the "Menu" audio, then opens the gun factory panel directly
 * on its upgrades or weapons page when the previous scene asked for that, and otherwise shows the
 * main menu. Escape backs out one level at a time: from the confirm box, to the gun factory, to a
 * quit prompt. Each screen change also moves the UI selection to a default item, so keyboard or
 * pad navigation has a starting point.
 */
using Assets.Props.Init;
using UnityEngine;
using UnityEngine.EventSystems;

public class MenuSelector : MonoBehaviour
{
    public MenuSimplePositioner GunFactory;
    public GunFactoryMenu GunFacMenu;
    public ConfirmBox ConfirmBox;
    public Navigation Navigation;
    public GameObject GunFacDefaultNavigationItem;
    public GameObject MainMenuDefaultNavigationItem;
    public static MenuSelector Instance { get; private set; }

    private void Awake()
    {
        Instance = this;
    }

    private void Start()
    {
        AudioController.Play("Menu");
        // Reading these flags clears them, so a request applies to this one menu load only. The
        // gun factory flag is checked first and wins.
        if (Navigation.LoadGunFactoryOnMenuLoad)
        {
            ShowUpgradesNow();
        }
        else if (Navigation.LoadWeaponsOnMenuLoad)
        {
            ShowWeaponsNow();
        }
        else
        {
            ShowMainMenu();
        }
    }

    public void Update()
    {
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            if (ConfirmBox.gameObject.activeSelf)
            {
                ConfirmBox.Refuse();
            }
            else if (GunFactory.IsVisible)
            {
                ShowMainMenu();
            }
            else
            {
                AskQuit();
            }
        }
    }

    private void HideAll()
    {
        GunFactory.Hide();
    }

    /// <summary>
    /// Snaps the panel into place without the slide; the direct page openings at Start use this.
    /// </summary>
    private void ShowGunFactoryNow()
    {
        Stats.Instance.AddGunFacOpened();
        GunFactory.ShowNow();

        EventSystem.current.SetSelectedGameObject(GunFacDefaultNavigationItem);

    }

    public void ShowGunFactory()
    {
        Stats.Instance.AddGunFacOpened();
        GunFactory.Show();

        EventSystem.current.SetSelectedGameObject(GunFacDefaultNavigationItem);

    }

    private void ShowUpgradesNow()
    {
        ShowGunFactoryNow();
        GunFacMenu.GoToUpgradesMenu(true);
    }

    private void ShowWeaponsNow()
    {
        ShowGunFactoryNow();
        GunFacMenu.GoToWeaponsMenu(true);
    }

    public void ShowMainMenu()
    {
        HideAll();

        EventSystem.current.SetSelectedGameObject(MainMenuDefaultNavigationItem);
    }

    public void AskQuit()
    {
        ConfirmBox.PromptYesNo = "Leave the battlefield?";
        ConfirmBox.OnConfirm += () =>
        {
            Navigation.Quit();
        };
        ConfirmBox.gameObject.SetActive(true);
    }

}
