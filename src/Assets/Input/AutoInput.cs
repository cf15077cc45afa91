using UnityEngine;

namespace Assets.Input
{
    /// <summary>
    /// Script à mettre sur une GO vide. Il rempli automatiquement la propriété Instance de AInput. Réutilisable partout.
    /// </summary>
    public class AutoInput : MonoBehaviour
    {
        public static AInput Input
        {
            get;
            private set;
        }

        private void Awake()
        {
            Input = gameObject.AddComponent<MobileInput>();
        }
    }
}
