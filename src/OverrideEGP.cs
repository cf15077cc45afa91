/*
 * Work step that hides the retry and back buttons and points the gun factory button at
 * LoadWeapons.
 */
using UnityEngine;
using UnityEngine.UI;

public class OverrideEGP : WorkStep
{
	public Button GunFactoryButton;
	public GameObject RetryButton;
	public GameObject BackButton;
    
    public override void WorkStepIn()
    {
		RetryButton.SetActive( false );
		BackButton.SetActive( false );
		// Drops listeners added from script so LoadWeapons replaces them rather than running
		// alongside.
		GunFactoryButton.onClick.RemoveAllListeners();
		GunFactoryButton.onClick.AddListener( Navigation.Instance.LoadWeapons );
    }
}
