/*
 * Deactivates this object when called with true; false leaves it unchanged.
 */
using UnityEngine;

public class DeactivateWhen : MonoBehaviour {
    public void ReallyDeactivate(bool yes)
    {
        if (yes)
            gameObject.SetActive(false);
    }
}
