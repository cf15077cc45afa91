using UnityEngine;

public class ActivateWhen : MonoBehaviour {
    public void ReallyActivate(bool yes)
    {
        gameObject.SetActive(true);
    }
}
