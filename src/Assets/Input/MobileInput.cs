/*
 * Supplies input on touch devices: acceleration comes straight from the device accelerometer,
 * while both axes stay at zero. The finger handlers react only to gestures whose selection is this
 * GameObject, and raise the touch event with each position.
 */
using System;
using UnityEngine;

namespace Assets.Input
{
    internal class MobileInput : AInput
    {
        private void Awake()
        {
            Instance = this;
        }

        public override Vector3 Acceleration
        { get { return UnityEngine.Input.acceleration; } }

        public override float AxisX
        { get { return 0f; } }

        public override float AxisY
        { get { return 0f; } }

        private void OnFingerMove(FingerMotionEvent evt)
        {
            if (evt.Selection != gameObject)
                return;
            _fingerPos = evt.Position;
            FireScreenTouchedEvent(_fingerPos);
        }

        private void OnFingerDown(FingerDownEvent evt)
        {
            if (evt.Selection != gameObject)
                return;
            // A second finger is ignored while one is held, and only the stored finger index can
            // release it.
            if (_fingerId.HasValue)
                return;
            _fingerId = evt.Finger.Index;
            _fingerPos = evt.Position;
            FireScreenTouchedEvent(_fingerPos);
        }

        private void OnFingerUp(FingerUpEvent evt)
        {
            if (evt.Selection != gameObject || evt.Finger.Index != _fingerId)
                return;
            _fingerId = null;
            _fingerPos = evt.Position;
            FireScreenTouchedEvent(_fingerPos);
        }

        /// <summary>
        /// Null while no finger is held.
        /// </summary>
        private int? _fingerId;

        private Vector3 _fingerPos;
    }
}
