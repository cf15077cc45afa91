/*
 * Each time the panel is enabled, selects FirstSelected for UI navigation if that object's own
 * active flag is set, ignoring its parents, otherwise SecondSelected.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class NavigationPanel : MonoBehaviour
{
    public GameObject FirstSelected;
    public GameObject SecondSelected;

    void OnEnable()
    {
        if (FirstSelected.activeSelf)
            EventSystem.current.SetSelectedGameObject(FirstSelected);
        else
            EventSystem.current.SetSelectedGameObject(SecondSelected);
    }
}
