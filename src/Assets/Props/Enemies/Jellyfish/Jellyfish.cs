/*
 * Makes a jellyfish blink in and out of view; while hidden, its collider is off and its lights are
 * on. LifeLoop adds each frame's delta time and switches state once VisibleDuration or
 * InvisibleDuration has passed. After Jammer.OnJammed fires, the jellyfish stays visible and only
 * plays a Flap trigger every VisibleDuration.
 */
using System.Collections;
using UnityEngine;

namespace Assets.Props.Enemies.Jellyfish
{
    [RequireComponent(typeof(Animator))]
    [RequireComponent(typeof(BoxCollider2D))]
    // ReSharper disable once CheckNamespace
    // ReSharper disable once InconsistentNaming
    public class JellyFish : ExplodingPiecesEnemy
    {
        public float VisibleDuration;
        public float InvisibleDuration;
        public GameObject Lights;

        private bool _invisible;
        private Animator _animator;
        private BoxCollider2D _collider;
        private float _timeSinceLastSwitch;
        private bool _canHide = true;

        public void Start()
        {
            base.Start();
            _animator = GetComponent<Animator>();
            _collider = GetComponent<BoxCollider2D>();

            Jammer.OnJammed += Jammed;

            Lights.SetActive(false);
            StartCoroutine(LifeLoop());
        }

        private void Jammed()
        {
            // Cleared first, so LifeLoop's hiding branch never runs again.
            _canHide = false;
            //Make shure the jellyfish is visible when Jammed
            SetInvisible(false);
        }

        public IEnumerator LifeLoop()
        {
            while (true)
            {

                _timeSinceLastSwitch += Time.deltaTime;

                if (_canHide && !_invisible && _timeSinceLastSwitch > VisibleDuration)
                {
                    SetInvisible(true);
                }

                else if (!_canHide && _timeSinceLastSwitch > VisibleDuration)
                {
                    _animator.SetTrigger("Flap");
                    // Resetting the timer here makes the flap repeat every VisibleDuration.
                    _timeSinceLastSwitch = 0;
                }

                else if (_invisible && _timeSinceLastSwitch > InvisibleDuration)
                {
                    SetInvisible(false);
                }

                yield return null;
            }
        }

        private void SetInvisible(bool invisible)
        {
            _invisible = invisible;
            _timeSinceLastSwitch = 0;
            // Turning the collider off is what keeps a hidden jellyfish from being hit.
            _collider.enabled = !invisible;
            _animator.SetBool("Invisible", invisible);
            Lights.SetActive(invisible);
        }

        private void OnDestroy()
        {
            // Counts the kill only when the jellyfish died after being jammed.
            if (HitPoints <= 0f && !_canHide)
                Stats.Instance.AddHiddenJellyfishKill();

            // Jammer.OnJammed is reached through the type, so the handler is removed here to stop
            // it firing for a destroyed jellyfish.
            Jammer.OnJammed -= Jammed;
        }
    }
}
