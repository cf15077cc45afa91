/*
 * Moves a green cell enemy that splits once into two children when it crosses a screen threshold.
 * Start picks the threshold from DuplicateSteps using the cell's viewport x. SparseUpdate polls
 * the position every 0.2 s until the cell passes it. Duplicate then halts the cell, plays the
 * animation and calls SpawnGreenCellChildren, the callback a GreenCellSpawner assigns.
 */
using System;
using System.Collections;
using UnityEngine;

namespace Assets.Props.Enemies.GreenCell
{
    // ReSharper disable once InconsistentNaming
    // ReSharper disable once CheckNamespace

    public class GreenCell : ExplodingPiecesEnemy
    {

        /// <summary>
        /// Set by GreenCellSpawner; it receives the parent's viewport position, its z and its
        /// Level.
        /// </summary>
        public Action<Vector2, float, int> SpawnGreenCellChildren { get; set; }

        [Tooltip("Screen division between 0 and 1, Ascendent order")]
        public float[] DuplicateSteps;

        private float _speedFactor;
        private bool _duplicated;
        private float _duplicationPositionX;

        protected void Start()
        {
            // A cell without the callback cannot split, so it asks the spawner for a replacement
            // and destroys itself.
            if (SpawnGreenCellChildren == null)
            {
                var spawner = FindObjectOfType<GreenCellSpawner>();
                spawner.SpawnOne();

                Destroy(gameObject);
            }

            base.Start();
            _speedFactor = ScreenTravelTimeFactor;

            var viewportPosition = (Vector2)Camera.main.WorldToViewportPoint(transform.position);

            // The target is the largest step below x: with steps {0.3, 0.6}, x 0.5 targets 0.3 and
            // x 0.8 targets 0.6, while x 0.2 leaves _duplicated true and the cell never splits.
            _duplicated = true;

            for (var i = 0; i < DuplicateSteps.Length; i++)
            {
                if(viewportPosition.x <= DuplicateSteps[i])
                    break;

                _duplicated = false;
                _duplicationPositionX = DuplicateSteps[i];
            }

            StartCoroutine(SparseUpdate());
        }

        private IEnumerator SparseUpdate()
        {
            while (!_duplicated)
            {
                var viewportPos = (Vector2)Camera.main.WorldToViewportPoint(transform.position);
                if ( viewportPos.x < _duplicationPositionX)
                {
                    StartCoroutine(Duplicate(viewportPos));
                    AudioController.Play("GreenCellDuplicate");
                    _duplicated = true;
                }

                yield return new WaitForSeconds(0.2f);
            }
        }

        private IEnumerator Duplicate(Vector2 currentViewportPos)
        {
            ScreenTravelTimeFactor = 0;
            RecomputeSpeed();
            var animator = GetComponent<Animator>();
            animator.SetTrigger("Duplicate");

            yield return new WaitForSeconds(0.5f);

            SpawnGreenCellChildren(currentViewportPos, transform.position.z, Level);
            // Travel resumes with the factor saved in Start once the 0.5 s delay has passed.
            ScreenTravelTimeFactor = _speedFactor;
            RecomputeSpeed();
        }
    }
}
