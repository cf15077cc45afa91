/*
 * One wall entry in level selection, matched to the saved selection by object name. Turning its
 * toggle on stores the wall, its scene and the background texture name in PlayerPrefs, opens the
 * level panel and notifies OnWallSelected. It also fills a completion gauge.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class WallSelector : MonoBehaviour
{
    public delegate void WallSelectedEvent(string levelName, bool selected);

    public WallSelectedEvent OnWallSelected;

    public Texture2D LevelBackground;
    public GameObject NewWallArrow;

    [HideInInspector]
    public string Scene;
    public LevelSelectionPanel LevelSelectionPanel;
    public Toggle LeToggle;
    public Image WallImage, CompletionGauge;

    public static string SelectedWall
    {
        get
        {
            // The default wall name depends on the build version.
            return PlayerPrefs.GetString("SelectedWall", Assets.Props.Init.GameMode.Version == Assets.Props.Init.GameMode.Versions.LightTelnero2016 ? "MAIN GATE" : "MAIN WALL");
        }
        set
        {
            PlayerPrefs.SetString("SelectedWall", value);
        }
    }
    public static string LevelBackgroundTexture
    {
        get
        {
            return PlayerPrefs.GetString("LevelBackgroundTexture", string.Empty);
        }
        set
        {
            PlayerPrefs.SetString("LevelBackgroundTexture", value);
        }
    }
    public static string SelectedScene
    {
        get
        {
            return PlayerPrefs.GetString("SelectedScene", string.Empty);
        }
        set
        {
            PlayerPrefs.SetString("SelectedScene", value);
        }
    }



    public void Init()
    {
        LeToggle.isOn = (SelectedWall == name);
    }

    public void OnSelectionChanged()
    {
        var on = LeToggle.isOn;
        // Turning the toggle off hides the level panel but leaves the saved selection unchanged.
        LevelSelectionPanel.gameObject.SetActive(on);
        if (on)
        {
            SelectedWall = name;
            SelectedScene = Scene;
            LevelBackgroundTexture = LevelBackground.name;
            LevelSelectionPanel.UpdateText(name);
        }

        if (OnWallSelected != null)
        {
            OnWallSelected(gameObject.name, on);
        }
    }

    public void SetCompletionPercentage(float current, float total)
    {
        // Divides by total minus one, so current 10 of total 11 fills the gauge. Values from 0.9
        // up to just under full are held at 0.9; for example, 9.5 of 11 gives 0.95 and shows 0.9,
        // so only completion looks full.
        CompletionGauge.fillAmount = (current / (total -1));
        if(CompletionGauge.fillAmount > 0.9f && CompletionGauge.fillAmount < 0.999f) {
            CompletionGauge.fillAmount = 0.9f;
        }
    }
}
