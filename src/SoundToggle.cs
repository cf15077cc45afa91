/*
 * Keeps the sound on/off choice in PlayerPrefs, defaulting to on. It applies the choice to the
 * audio controller on wake and whenever a UI toggle changes it.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundToggle : MonoBehaviour
{
    
    public static bool SoundPref
    {
        get
        {
            return PlayerPrefs.GetInt("AudioPref", 1) == 1;
        }
        set
        {
            PlayerPrefs.SetInt("AudioPref", value ? 1 : 0);
        }
    }

    void Awake()
    {
        DontDestroyOnLoad(gameObject);

        SetSound(SoundPref);
    }

    void Start()
    {
        var toggle = GetComponent<Toggle>();
        if (toggle != null)
        {
            // The toggle shows mute, so its state is the inverse of the stored sound preference.
            toggle.isOn = !SoundPref;
        }
    }
    public void SetMute(bool on)
    {
        SetSound(!on);
    }
    public void SetSound(bool on)
    {
        // The preference is saved even when no audio controller instance exists.
        if (AudioController.DoesInstanceExist())
        {
            AudioController.MuteSound(!on);
            AudioController.EnableMusic(on);
        }
        SoundPref = on;
    }
}
