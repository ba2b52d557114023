/*
 * A tutorial dialog that registers itself in the IoC container on Awake so other code can resolve
 * it, and can restart its planting animation from the beginning.
 */
using Lazy;
using Models;
using UnityEngine;
using UnityEngine.UI;
using Controllers;
using Logger = Controllers.Logger;

namespace UIControllers
{
    public class TutorialPlantingUIController : DialogUIController
    {
        public Animator PlantingAnimator;

        protected override void Awake()
        {
            base.Awake();
            
            IoC.IoCContainer.RegisterInstance(this);
        }

        public void repeatAnimation()
        {
            PlantingAnimator.SetTime(0.0);
        }
    }
}
