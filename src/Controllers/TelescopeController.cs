/*
 * Controls the telescope building and registers it in the container. Its interactor opens the
 * telescope UI when an Idle telescope is focused. Taps around the reward are also handed to the
 * tutorial: collecting the reward arms a flag, and the next tap while Idle reports the first scope
 * tap.
 */
using Lazy;
using Models;

namespace Controllers
{
    public class TelescopeController : BuildingController
    {
        protected override void Awake()
        {
            base.Awake();
            IoC.IoCContainer.RegisterInstance(this);
        }

        protected override IObjectInteractor createDefaultInteractor()
        {
            return new TelescopeInteractor(this);
        }

        public class TelescopeInteractor : BuildingInteractor<TelescopeController>
        {
            private LazyDependency<UIControllers.TelescopeUIController> _telescopeUIController
                = new LazyDependency<UIControllers.TelescopeUIController>();
            private LazyDependency<TutorialController> _tutorialController
                = new LazyDependency<TutorialController>();
            
            /// <summary>
            /// The flag is set by collecting the reward or by enableDelegateNextTapToTutorial. It
            /// is consumed by the next Idle tap.
            /// </summary>
            private bool delegateNextTapToTutorial = false;
            
            public TelescopeInteractor(TelescopeController controller) : base(controller)
            {
            }

            protected UIControllers.TelescopeUIController telescopeUIController { get { return _telescopeUIController.Force; } }
            protected TutorialController tutorialController { get { return _tutorialController.Force; } }
            
            public override void OnFocused()
            {
                base.OnFocused();
                
                switch(controller.Model.State) {
                case BuildingState.Idle:
                    // The first-time quests button is switched off before each display.
                    telescopeUIController.useFirstTimeQuestsButton = false;
                    telescopeUIController.display();
                    break;
                }
            }

            protected override void OnTappedControllerTask()
            {
                // Trace: a tap while Rewarded sets the flag, notifies the tutorial, then runs the
                // base task. The next tap while Idle clears the flag and calls
                // ScopeFirstTimeTapped. Later Idle taps do nothing here, because the base task is
                // never run in the Idle state.
                switch(controller.Model.State) {
                case BuildingState.Rewarded:
                    delegateNextTapToTutorial = true;
                    tutorialController.ScopeRewardCollected();
                    base.OnTappedControllerTask();
                    break;
                case BuildingState.Idle:
                    if(delegateNextTapToTutorial) {
                        delegateNextTapToTutorial = false;
                        tutorialController.ScopeFirstTimeTapped();
                    }
                    break;
                default:
                    base.OnTappedControllerTask();
                    break;
                }
            }

            public void enableDelegateNextTapToTutorial()
            {
                delegateNextTapToTutorial = true;
            }
        }
    }
}
