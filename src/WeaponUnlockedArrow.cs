/*
 * Defers OneTime's Awake until the story loads, then keeps the arrow only if the item named
 * TutorialKey is unlocked.
 */
using Boomlagoon.JSON;
using UnityEngine;

public class WeaponUnlockedArrow : OneTime
{
    protected override void Awake()
    {
		Story.OnStoryLoaded += CheckForTutoTrigger;
    }

    void CheckForTutoTrigger(JSONObject story)
    {
        var tutorialItem = Story.Instance.FindItemNamed(TutorialKey);
        // If no item has that name, neither base Awake nor hiding runs.
        if (tutorialItem == null)
            return;
        if (Story.Instance.IsUnlocked(tutorialItem))
            base.Awake();
        else
            gameObject.SetActive(false);
    }

    void OnDestroy()
    {
        Story.OnStoryLoaded -= CheckForTutoTrigger;
    }
}
