/*
 * Drives an animated toggle switch: setState and click fire the On, Off or Disable trigger on this
 * object's Animator and raise the matching UnityEvent. The hashes are computed once in the static
 * constructor and shared by all instances, and Awake must run first because it caches the
 * Animator.
 */
using Controllers;
using UnityEngine;
using UnityEngine.Events;

namespace UIControllers
{
    public class SwitchUIController : LoggableBehaviour
    {
        private static int OnParam, OffParam, DisableParam;

        private Animator animator;
        
        public UnityEvent On;
        public UnityEvent Off;

        static SwitchUIController()
        {
            OnParam = Animator.StringToHash("On");
            OffParam = Animator.StringToHash("Off");
            DisableParam = Animator.StringToHash("Disable");
        }

        protected override void Awake()
        {
            base.Awake();
            animator = GetComponent<Animator>();
        }

        protected override void Start()
        {
            base.Start();
        }

        /// <summary>
        /// Disable only sets the trigger and raises no event; passing runCallback as false lets
        /// callers sync the visuals without firing On or Off.
        /// </summary>
        public void setState(SwitchState state, bool runCallback)
        {
            if (state == SwitchState.Disable)
            {
                animator.SetTrigger(DisableParam);
            }
            else if (state == SwitchState.On)
            {
                animator.SetTrigger(OnParam);
                if(runCallback) On.Invoke();
            }
            else if (state == SwitchState.Off)
            {
                animator.SetTrigger(OffParam);
                if(runCallback) Off.Invoke();
            }
        }

        public void click()
        {
            // The current state's short-name hash is compared with the trigger-name hashes, so a
            // click acts only while the active state is named On or Off.
            var state = animator.GetCurrentAnimatorStateInfo(0).shortNameHash;
            if (state == DisableParam) return;
            else if (state == OnParam)
            {
                animator.SetTrigger(OffParam);
                Off.Invoke();
            }
            else if (state == OffParam)
            {
                animator.SetTrigger(OnParam);
                On.Invoke();
            }
        }
    }
}
