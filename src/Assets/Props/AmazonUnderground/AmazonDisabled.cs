/*
 * Deactivates its GameObject on wake whenever the game mode is underground.
 */
using Assets.Props.Init;
using UnityEngine;

namespace Assets.Props.AmazonUnderground
{
    public class AmazonDisabled : MonoBehaviour
    {
        void Awake()
        {
            if (GameMode.IsUnderground)
                gameObject.SetActive(false);
        }

    }
}
