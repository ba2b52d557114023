/*
 * Drives tap feedback through the Animator found in this object or its children, using the shared
 * trigger hashes.
 */
using UnityEngine;

namespace Controllers
{
    public class DefaultObjectAnimationController : ObjectAnimationControllerBase
    {
        protected Animator animator;

        protected virtual void Awake()
        {
            this.animator = GetComponentInChildren<Animator>();
        }

        /// <summary>
        /// The magnitude and speed arguments are ignored; only the Tap trigger is set.
        /// </summary>
        public override void tapped(float? tapAnimationMagnitude = null, float? tapAnimationSpeed = null)
        {
            this.animator.SetTrigger(ObjectAnimationParams.TapParam);
        }

        public override bool isPlaying
        {
            get
            {
                // Checks base layer 0 only. Right after tapped() the trigger has not yet moved the
                // state, so this can read false until the animator updates.
                return animator.GetCurrentAnimatorStateInfo(0).shortNameHash == Animator.StringToHash("Tap");
            }
        }
    }
}
