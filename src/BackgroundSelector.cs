/*
 * On start, shows the level background sprite whose name matches the texture name read from
 * WallSelector.
 */
using UnityEngine;
using UnityEngine.UI;

public class BackgroundSelector : MonoBehaviour
{
    public Sprite[] LevelTextures;
    public Image LevelBackground;

    // Use this for initialization
    void Start()
    {
        this.SelectBackground();
    }

    private void SelectBackground()
    {
        string textureName = WallSelector.LevelBackgroundTexture;
        // If several sprites share that name the last one wins; with no match the Image keeps its
        // sprite.
        foreach (Sprite texture in LevelTextures)
        {
            if (texture.name != textureName)
            {
                continue;
            }

            if (LevelBackground != null)
            {
                LevelBackground.sprite = texture;
            }
        }
    }
}
