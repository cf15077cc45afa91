/*
 * Lets an object appear only on the first run for each PlayerPrefs key: the first Awake records
 * the key, and later ones skip the object.
 */
using UnityEngine;

public class OneTime : MonoBehaviour
{
    public string TutorialKey;
    [Tooltip("If given, will disable only this script and not the whole gameobject")]
    public MonoBehaviour ScriptToDisable;

    protected virtual void Awake () {
        if (string.IsNullOrEmpty(TutorialKey))
        {
            return;
        }

        // A missing key reads as 0, so the object shows once before it is marked.
        if (PlayerPrefs.GetInt(TutorialKey) == 1)
        {
            SkipMe();
        }
        else
        {
            PlayerPrefs.SetInt(TutorialKey,1);
        }
    }

    protected void SkipMe()
    {
        // Components here may release themselves through a Dispose method; no receiver is
        // required.
        SendMessage("Dispose", SendMessageOptions.DontRequireReceiver);
        
        if (ScriptToDisable != null)
        {
            ScriptToDisable.enabled = false;
        }
        else
        {
            gameObject.SetActive(false);
        }
    }
}
