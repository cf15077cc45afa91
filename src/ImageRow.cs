/*
 * Fills a fixed row of Image slots from a sprite array, either showing the sprites at once or
 * hiding every slot while the sprites are kept.
 */
using UnityEngine;
using UnityEngine.UI;

public class ImageRow : MonoBehaviour {

    public GameObject Container;
    public Image [] ImageContainers;
    public Sprite[] sprites;

    public void SetImages(Sprite[] images, bool waitForFadeIn)
    {
        sprites = images;
        // While waiting for a fade-in the sprites are only stored, and the slots stay hidden and
        // unassigned.
        if (waitForFadeIn)
        {
            HideAll();
        }
        else
        {
            DisplaySprites();
        }
    }

    /// <summary>
    /// Slot i gets sprite i, and surplus slots are cleared and hidden; for example, four slots with
    /// two sprites leave the last two off.
    /// </summary>
    private void DisplaySprites()
    {
        for (int i = 0; i < ImageContainers.Length; i++)
        {
            if (i < sprites.Length)
            {
                ImageContainers[i].sprite = sprites[i];
                ImageContainers[i].gameObject.SetActive(true);
            }
            else
            {
                ImageContainers[i].sprite = null;
                ImageContainers[i].gameObject.SetActive(false);
            }
        }
    }

    private void HideAll()
    {
        foreach (var img in ImageContainers)
        {
            img.gameObject.SetActive(false);
        }
    }
}
