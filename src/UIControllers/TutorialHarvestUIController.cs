/*
 * A tutorial dialog that registers itself in the IoC container on Awake so other code can resolve
 * it, and can restart its harvest animation from time zero.
 */
using Lazy;
using UnityEngine;
using UnityEngine.UI;
using Controllers;
using Logger = Controllers.Logger;

namespace UIControllers
{
    public class TutorialHarvestUIController : DialogUIController
    {
        public Animator HarvestAnimator;

        protected override void Awake()
        {
            base.Awake();
            
            IoC.IoCContainer.RegisterInstance(this);
        }

        public void repeatAnimation()
        {
            HarvestAnimator.SetTime(0.0);
        }
    }
}
