/*
 * Fires the crafting animator triggers (craft, craft finished, idle) on top of the default tap
 * animation handling.
 */
using UnityEngine;

namespace Controllers
{
    public class CrafterAnimationController : DefaultObjectAnimationController, ICrafterAnimationController
    {
        public void craft()
        {
            animator.SetTrigger(ObjectAnimationParams.CraftParam);
        }

        public void craftFinished()
        {
            animator.SetTrigger(ObjectAnimationParams.CraftFinishedParam);
        }

        public void idle()
        {
            animator.SetTrigger(ObjectAnimationParams.IdleParam);
        }
    }
}
