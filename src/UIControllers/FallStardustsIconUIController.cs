/*
 * Icon whose animation state is switched by firing one of three animator triggers, A, B or C,
 * chosen from a FallStardustsIconState value. The trigger hashes are computed once in the static
 * constructor.
 */
using Controllers;
using UIUtils;
using UnityEngine;
using Utils;
using IoC;
using UnityEngine.UI;
using Lazy;
using Models;

namespace UIControllers {
    public class FallStardustsIconUIController : CommonIconUIController {
        public static int AParam;
        public static int BParam;
        public static int CParam;

        static FallStardustsIconUIController () {
            AParam = Animator.StringToHash("A");
            BParam = Animator.StringToHash("B");
            CParam = Animator.StringToHash("C");
        }
        protected Animator animator;

        protected override void Awake () {
            base.Awake();
            // The animator is fetched in Awake, so SetState must not be called before Awake has
            // run.
            animator = GetComponent<Animator>();
        }

        public void SetState (FallStardustsIconState state) {
            // A state value outside A, B and C fires no trigger, and the animator stays in its
            // current state.
            switch (state) {
                case FallStardustsIconState.A:
                animator.SetTrigger(AParam);
                break;
                case FallStardustsIconState.B:
                animator.SetTrigger(BParam);
                break;
                case FallStardustsIconState.C:
                animator.SetTrigger(CParam);
                break;
            }
        }
    }
}
