using UnityEngine;

namespace Assets.Input
{
    public abstract class AInput : MonoBehaviour
    {
        public static AInput Instance;

        public event OnInputTouchedHandler OnInputTouched;

        public static event OnInputButtonHandler OnFireButtonEvent;

        /// <summary>
        /// Mesure d'acceleration sur les 3 axes.
        /// </summary>
        public abstract Vector3 Acceleration { get; }

        /// <summary>
        /// Entre -1 et 1, indique la rotation voulu (gauche ou droite)
        /// </summary>
        public abstract float AxisX { get; }

        /// <summary>
        /// de 0 à 1, impulsion sur l'engin ?
        /// </summary>
        public abstract float AxisY { get; }

        public bool IsAxisYZero 
        { get { return AxisY < 0.01f && AxisY > -0.01f; } }

        protected void FireFireButtonEvent(bool pressed)
        {
            if (OnFireButtonEvent != null)
                OnFireButtonEvent(pressed);
        }

        protected void FireScreenTouchedEvent(Vector3 position)
        {
            if (OnInputTouched != null)
                OnInputTouched(position);
        }

        public delegate void OnInputButtonHandler(bool pressed);

        public delegate void OnInputTouchedHandler(Vector3 screenTouchPosition);
    }
}
