/*
 * Copies another toggle's on state onto this toggle at start and whenever OnOtherToggleSelected is
 * called.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Toggle))]
public class ToggleImitator : MonoBehaviour
{
    private Toggle _toggle;
    public Toggle OtherToggle;
    
    void Start()
    {
        _toggle = GetComponent<Toggle>();
        _toggle.isOn = OtherToggle.isOn;
    }

    public void OnOtherToggleSelected()
    {
        if (_toggle == null)
        {
            // Fetched here too because the call may come before Start.
            _toggle = GetComponent<Toggle>();
        }
        _toggle.isOn = OtherToggle.isOn;
    }
}
