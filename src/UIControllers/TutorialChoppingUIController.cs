/*
 * A tutorial dialog that registers itself in the IoC container on Awake so other code can resolve
 * it, and can restart its chopping animation from time zero.
 */
using Lazy;
using UnityEngine;
using UnityEngine.UI;
using Controllers;
using Logger = Controllers.Logger;

namespace UIControllers
{
    public class TutorialChoppingUIController : DialogUIController
    {
        public Animator ChoppingAnimator;

        protected override void Awake()
        {
            base.Awake();
            
            IoC.IoCContainer.RegisterInstance(this);
        }

        public void repeatAnimation()
        {
            ChoppingAnimator.SetTime(0.0);
        }
    }
}
