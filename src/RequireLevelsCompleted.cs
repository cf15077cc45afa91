/*
 * Once the story has loaded, hides this object unless every listed level id is in the story
 * progression. It never re-enables the object.
 */
using UnityEngine;
using Assets.Props.Init;
using Boomlagoon.JSON;

public class RequireLevelsCompleted : MonoBehaviour
{
    public string[] RequiredLevelIds;

    void Awake()
    {
        Story.OnStoryLoaded += StoryLoaded;
    }

    void StoryLoaded(JSONObject json)
    {
        foreach (var id in RequiredLevelIds)
        {
            if (!Story.Instance.Progression.ContainsKey(id))
            {
                gameObject.SetActive(false);
            }
        }
    }

    void OnDestroy()
    {
        Story.OnStoryLoaded -= StoryLoaded;
    }
}
