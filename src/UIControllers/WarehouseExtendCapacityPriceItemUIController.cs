/*
 * One row of the capacity upgrade price list. Given a needed resource, it loads the icon for that
 * resource's kind, shows the owned amount over the needed amount and sets the animator's Enough
 * flag. A hint for the resource kind can be shown from the row. Its dependencies come from
 * injection or from lazy lookup on first use.
 */
using UnityEngine;
using UnityEngine.UI;
using IoC;
using Lazy;
using Models;
using Controllers;

namespace UIControllers {
    public class WarehouseExtendCapacityPriceItemUIController : DependentBehaviour {
        public Text AmountLabel;
        public Image Icon;
        private static readonly int EnoughParam = Animator.StringToHash("Enough");

        [UnityDI.Dependency]
        public SpritesLoader SpriteLoader { private get; set; }

        private LazyDependency<LocalizationController> _localizationController = new LazyDependency<LocalizationController>();
        protected LocalizationController localizationController { get { return _localizationController.Force; } }
        [UnityDI.Dependency]
        public UserController UserController { private get; set; }
        /// <summary>
        /// The last resource given to Needed; showHint reads its kind, so Needed must be set before
        /// a hint is shown.
        /// </summary>
        IResource resource;
        private LazyDependency<HintsBank> _hintsBank = new LazyDependency<HintsBank>();
        protected HintsBank hintsBank { get { return _hintsBank.Force; } }
        protected override void Awake() {
		    base.Awake();
	    }

        public IResource Needed {
            set {
                this.resource = value;
                this.buildUp.force();
                // The icon is loaded asynchronously, for the kind that
                // ResourcesFactory.getResourceFewKind maps the resource to.
                SpriteLoader.LoadSpriteToImageAsync(ResourcesFactory.getResourceFewKind(value.Kind), Icon, true);

                var resourceAmount = UserController.getResource(value.Kind);
                // Owning 3 against a need of 5 shows 3/5 and sets Enough to false; owning 5 or
                // more sets it to true.
                AmountLabel.text = string.Format("{0}/{1}", resourceAmount.Amount, value.Amount);
                var animator = GetComponent<Animator>();
                animator.SetBool(EnoughParam, resourceAmount.Amount >= value.Amount);
            }
        }

        public void showHint() {
            // The kind with _desc appended goes into the description, and the kind itself is
            // passed to show with localize set.
            hintsBank.CommonHintA.Description.text = this.resource.Kind + "_desc";
            hintsBank.CommonHintA.show(Icon.rectTransform, this.resource.Kind, localize : true, hintKind : SpeechBalloonHintKind.Default);
        }
    }
}
