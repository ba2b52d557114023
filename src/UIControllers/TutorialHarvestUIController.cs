using Lazy;
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.UI.Models;
using Assets.Scripts.UI.Services.Sound;
using Controllers;
using Logger = Assets.Scripts.UI.Services.Logger.Logger;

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
            // Rewinding to time zero replays the harvest hint from its first frame.
            HarvestAnimator.SetTime(0.0);
        }
    }
}
