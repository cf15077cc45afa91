/*
 * Shows tutorial dialogue in a top box or a center box, each with a speaker icon and a text
 * prompt. Say fills the chosen box, and FadeIn and FadeOut drive the Visible bool on the Animator
 * found on that box's prompt or its parents. Start must run before any fade, since it caches those
 * animators.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialPanel : MonoBehaviour {
    public enum Characters
    {
        NONE,
        GIRL,
        BIGMAC,
        ACHIEVEMENT
    }
    public enum Panels
    {
        TopBox,
        CenterBox
    }

    public Image TopBoxCharacterIcon;
    public Text TopBoxPrompt;
    public Image CenterBoxCharacterIcon;
    public Text CenterBoxPrompt;
    public Sprite GirlSprite;
    public Sprite BigMacSprite;
    public Sprite AchievementSprite;

    private Animator _topBoxAnimator;
    private Animator _centerBoxAnimator;

    void Start ()
    {
        // GetComponentInParent checks the prompt itself first and then its ancestors, so each box
        // needs an Animator on or above its text.
        _topBoxAnimator = TopBoxPrompt.GetComponentInParent<Animator>();
        _centerBoxAnimator = CenterBoxPrompt.GetComponentInParent<Animator>();
    }

    /// <summary>
    /// Any Panels value other than TopBox writes to the center box.
    /// </summary>
    public void Say(string what, Characters who, Panels whichPanel)
    {
        if (whichPanel == Panels.TopBox)
        {
            TopBoxPrompt.text = what;
            switch (who)
            {
                case Characters.BIGMAC:
                    TopBoxCharacterIcon.sprite = BigMacSprite;
                    break;
                case Characters.GIRL:
                    TopBoxCharacterIcon.sprite = GirlSprite;
                    break;
                case Characters.ACHIEVEMENT:
                    TopBoxCharacterIcon.sprite = AchievementSprite;
                    break;
                default:
                    // NONE clears the icon rather than keeping the previous speaker.
                    TopBoxCharacterIcon.sprite = null;
                    break;
            }
        }
        else
        {
            CenterBoxPrompt.text = what;
            switch (who)
            {
                case Characters.BIGMAC:
                    CenterBoxCharacterIcon.sprite = BigMacSprite;
                    break;
                case Characters.GIRL:
                    CenterBoxCharacterIcon.sprite = GirlSprite;
                    break;
                case Characters.ACHIEVEMENT:
                    CenterBoxCharacterIcon.sprite = AchievementSprite;
                    break;
                default:
                    CenterBoxCharacterIcon.sprite = null;
                    break;
            }
        }
        
    }

    /// <summary>
    /// Only the flag is set here; the animator's own transitions play the fade.
    /// </summary>
    public void FadeIn(Panels whichPanel)
    {
        if (whichPanel == Panels.TopBox)
        {
            _topBoxAnimator.SetBool("Visible",true);
        }
        else
        {
            _centerBoxAnimator.SetBool("Visible", true);
        }
    }

    public void FadeOut(Panels whichPanel)
    {
        if (whichPanel == Panels.TopBox)
        {
            _topBoxAnimator.SetBool("Visible", false);
        }
        else
        {
            _centerBoxAnimator.SetBool("Visible", false);
        }
    }
}
