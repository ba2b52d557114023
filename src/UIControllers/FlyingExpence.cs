/*
 * Handles the short-lived flying expense labels. On entering the destroy state, the behaviour
 * gives the animated object back to FlyingMessageController and also releases any IPoolable
 * component on it. The expense controller shows a resource with its amount negated.
 */
using Controllers;
using Models;
using UIUtils;
using UnityEngine;
using UnityEngine.UI;
using IoC;
using Lazy;

namespace UIControllers {
    public class FlyingExpenceDestroyBehaviour : StateMachineBehaviour {

        #region implemented abstract members of StateMachineBehaviour

        public override void OnStateEnter (Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
            FlyingMessageController messageController = IoCContainer.Resolve<FlyingMessageController>();
            messageController.release(animator.gameObject);
            IPoolable poolableController = animator.GetComponent<IPoolable>();
            // Objects without an IPoolable component are only released to the message controller.
            if (poolableController != null) {
                poolableController.release();
            }
        }

        #endregion
    }

    public class FlyingExpenseUIController : MonoBehaviour {
        public ResourceRendererUIController ResourceRenderer;
        public IResource Resource {
            set {
                // A resource of amount 25 is rendered as a clone with amount -25. The property has
                // a setter only.
                ResourceRenderer.Resource = value.clone(-value.Amount);
            }
        }
    }
}
