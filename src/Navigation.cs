/*
 * Loads scenes and keeps the menu-routing flags. The Load methods record in PlayerPrefs which gun
 * factory page the menu should open. LoadLevel then saves state, may divert a trip to the menu
 * into an unseen narration scene, restores the time scale and loads the scene. The flags are
 * read-once static properties, so whichever scene reads them next consumes them.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Navigation : MonoBehaviour {

    /// <summary>
    /// These are scene names. The gun factory and weapons entries also serve as the PlayerPrefs
    /// keys of the two menu flags.
    /// </summary>
    public static readonly string N_Game = "game";
    public static readonly string N_Menu = "main_menu";
    public static readonly string N_GunFactory = "openmenu_gunfactory";
    public static readonly string N_Tutorial = "level0";
    public static readonly string N_Weapons = "openmenu_weapons";

    public GameObject LoadingUI;

    public static Navigation Instance { get; private set; }

    void Awake()
    {
        Instance = this;
        SceneManager.sceneLoaded += OnLevelLoaded;
    }

    void OnDestroy()
    {
        SceneManager.sceneLoaded -= OnLevelLoaded;
    }

    public void OnLevelLoaded(Scene scene, LoadSceneMode mode)
    {
        if (scene.name == N_Game)
        {
            Debug.Log("RESET TEMP STATS");
            Stats.Instance.ResetTempStats();
        }
    }

    public void LoadGameLevel()
    {
        LoadLevel(N_Game);
    }

    public void Play()
    {
        LoadGameLevel();
    }

    public void LoadTutorial()
    {
        LoadLevel(N_Tutorial);
    }

    public void LoadMenu()
    {
        LoadGunFactoryOnMenuLoad = false;
        LoadWeaponsOnMenuLoad = false;
        LoadLevel(N_Menu);
    }

    public void LoadWeapons()
    {
        LoadWeaponsOnMenuLoad = true;
        LoadGunFactoryOnMenuLoad = false;
        LoadLevel(N_Menu);
    }

    public void LoadGunFactory()
    {
        LoadGunFactoryOnMenuLoad = true;
        LoadWeaponsOnMenuLoad = false;
        LoadLevel(N_Menu);
    }

    public void LoadLevel(string levelName)
    {
        // Goes through the static Instance, so the loading screen shown belongs to the latest
        // Navigation to wake, whichever object this call is made on.
        if (Instance.LoadingUI != null)
        {
            Instance.LoadingUI.SetActive(true);
        }

        PlayerPrefs.Save();

        // When a narration scene is set and unseen, a menu load shows that scene instead and marks
        // it seen at once. The menu flags stay in PlayerPrefs for whatever leaves the narration.
        if (Story.Instance != null && levelName == N_Menu && Story.NarrationScene != string.Empty && !Story.Instance.HasSeenNarration(Story.NarrationScene) && Assets.Props.Init.GameMode.Version != Assets.Props.Init.GameMode.Versions.LightTelnero2016)
        {
            levelName = Story.NarrationScene;
            Story.Instance.SetNarrationDone(Story.NarrationScene);
        }

        Stats.Instance.Save();

        // Undoes any pause or slow motion so the new scene does not start frozen.
        Time.timeScale = 1f;
        SceneManager.LoadScene(levelName);
    }

    public void Quit()
    {
        PlayerPrefs.Save();
        Application.Quit();
    }

    public static bool LoadGunFactoryOnMenuLoad
    {
        // Returns the stored flag and resets it. For example, after LoadWeapons the first read
        // gives true and writes 0, and a second read gives false.
        get
        {
            var ret = PlayerPrefs.GetInt(N_GunFactory, 0) == 1;
            LoadGunFactoryOnMenuLoad = false;
            return ret;
        }
        set
        {
            PlayerPrefs.SetInt(N_GunFactory, value ? 1 : 0);
        }

    }

    public static bool LoadWeaponsOnMenuLoad
    {
        get
        {
            var ret = PlayerPrefs.GetInt(N_Weapons, 0) == 1;
            LoadWeaponsOnMenuLoad = false;
            return ret;
        }
        set
        {
            PlayerPrefs.SetInt(N_Weapons, value ? 1 : 0);
        }

    }
}
