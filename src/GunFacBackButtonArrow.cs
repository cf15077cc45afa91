/*
 * Keeps the arrow image and back button hidden until the first item bought in Story, then shows
 * both and plays Appear.
 */
using UnityEngine;
using UnityEngine.UI;

public class GunFacBackButtonArrow : MonoBehaviour
{
    public InMenuStory Story;
    public Button BackButton;

	void Start ()
	{
		GetComponent<Image>().enabled = false;
		BackButton.gameObject.SetActive(false);
		Story.OnItemBought += ItemBought;
		BackButton.onClick.AddListener(() => {
			GetComponent<Image>().enabled = false;
		});
	}

	void ItemBought(string itemName)
	{
		GetComponent<Image>().enabled = true;
		BackButton.gameObject.SetActive(true);
		// Unsubscribing here stops later purchases from retriggering the arrow.
		Story.OnItemBought -= ItemBought;
		GetComponent<Animator>().SetTrigger("Appear");
	}
}
