/*
 * Activates this object when called with true; false leaves it unchanged.
 */
using UnityEngine;

public class ActivateWhen : MonoBehaviour {
    public void ReallyActivate(bool yes)
    {
        if (yes)
            gameObject.SetActive(true);
    }
}
