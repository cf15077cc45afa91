/*
 * Applies one-time progression changes for particular game versions; only LightAubonne2016 has
 * any. Start subscribes to Story.OnStoryLoaded and also runs at once if the story is already
 * loaded, so the update happens whichever comes first, and OnDestroy unsubscribes.
 */
using System;
using Assets.Props.Init;
using Boomlagoon.JSON;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Assets.Common
{
    public class SpecificVersionProgression : MonoBehaviour
    {
        void Start()
        {
            Story.OnStoryLoaded += UpdateOnStoryLoaded;
            if (Story.Instance.StoryLoaded)
                UpdateVersionProgression();
        }

        void OnDestroy()
        {
            Story.OnStoryLoaded -= UpdateOnStoryLoaded;
        }

        void UpdateOnStoryLoaded(JSONObject json)
        {
            UpdateVersionProgression();
        }

        void UpdateVersionProgression()
        {
            switch (GameMode.Version)
            {
                case GameMode.Versions.LightAubonne2016:
                    UnlockForAubonne2016();
                    break;
            }
        }

        static void UnlockForAubonne2016()
        {
            Debug.Log("Unlock for Aubonne");
            // The PlayerPrefs flag persists across sessions, so the unlock runs once; returning
            // early while InMenuStory.Instance is null leaves the flag unset, so a later load can
            // still apply it.
            if (InMenuStory.Instance == null || PlayerPrefs.HasKey("Aubonne2016ProgressionLoaded"))
                return;

            InMenuStory.Instance.UnlockAllUpgrades(-1);
            InMenuStory.Instance.UnlockAllSa();
            InMenuStory.Instance.UnlockAllGuns();
            InMenuStory.Instance.UnlockAllLevels();
            EquippedWeaponPanel.Instance.Equip(ABigGun.BigGunType.VULCAIN_GUN, ASpecialAbility.SpecialAbilities.TIMEFREEZE);

            PlayerPrefs.SetInt("Aubonne2016ProgressionLoaded", 1);
            // The flag is saved before loading init, so the restarted game skips this block.
            SceneManager.LoadScene("init");
        }
    }
}
