/*
 * Steps an Image through a sprite sequence, one sprite per Next call. After the last sprite it
 * leaves for the gun factory, the weapons page or the plain menu, whichever flag earlier
 * navigation left set.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class NextImage : MonoBehaviour {
    public Sprite[] NextSprites;

    private Image _image;
    private int _index;

    void Start () {
        _image = GetComponent<Image>();
    }
	
    public void Next()
    {
        // With three sprites, calls one to three show them and the fourth call navigates.
        if (_index < NextSprites.Length)
        {
            _image.sprite = NextSprites[_index];
            _index++;
        }
        else if (Navigation.LoadGunFactoryOnMenuLoad)
        {
            Navigation.Instance.LoadGunFactory();
        }
        else if (Navigation.LoadWeaponsOnMenuLoad)
        {
            Navigation.Instance.LoadWeapons();
        }
        else
        {
            Navigation.Instance.LoadMenu();
        }
    }
}
