/*
 * A speech balloon that registers itself in the IoC container on Awake, shows text through its
 * Label and passes taps to its controller; hiding moves it back under its first parent.
 */
using Controllers;
using UnityEngine;
using UnityEngine.UI;

namespace UIControllers
{
    public class TutorialSpeechBalloonUIController : IconUIController
    {
        private Transform parent;
        public Text Label;
        protected override void Awake()
        {
			base.Awake ();
            IoC.IoCContainer.RegisterInstance<TutorialSpeechBalloonUIController>(this);
            // Must be captured before hide, which reparents to this value.
            parent = transform.parent;
            hide();
        }

        public override void hide()
        {
            transform.SetParent(parent, false);
            base.hide(false);
        }

        public override IAbstractObjectUIController Clone
        {
            get
            {
                // No copy is made; every clone is this same instance.
                return this;
            }
        }

        public string Text
        {
            set
            {
                this.Label.text = value;
            }
        }
        
        public void OnTapped()
        {
            // Taps are ignored unless the controller is an IObjectInteractor.
            if (controller is IObjectInteractor)
            {
                ((IObjectInteractor)controller).OnTapped();
            }
        }
    }
}
