/*
 * Renders one needed raw resource as available over needed, with its icon, and drives the Enough
 * animator bool. Available and Enough are cached. Setting Needed, or a Changed event for the same
 * resource kind, clears both caches and re-renders. It listens for resource changes only while
 * enabled. On enable it refreshes the animator once a resource has been set.
 */
using Controllers;
using Lazy;
using Models;
using UIComponents;
using UnityDI;
using UnityEngine;
using UnityEngine.UI;
using Events;

namespace UIControllers
{
	public class ProducerRawRendererUIController : DependentBehaviour
	{
		/// <summary>
		/// Hashed once, so SetBool avoids a string lookup on every refresh.
		/// </summary>
		public static int EnoughParam = Animator.StringToHash ("Enough");
		public Text Amount;
		public Image Icon;

		//properties
		private IResource needed;
		/// <summary>
		/// Valid only while enoughValid is true; it is cleared together with available whenever the
		/// needed or held amount may have changed.
		/// </summary>
		private bool enough;
		private bool enoughValid;
		/// <summary>
		/// Null means not fetched yet; Available fills it on first read.
		/// </summary>
		private IResource available;
		private Animator animator;
		private LazyDependency<UserController> UserController;

        [Dependency]
        public HintsBank HintsBank { private get; set; }
		[Dependency]

        public SpritesLoader SpriteLoader { private get; set; }
        [Dependency]
        public CheatController CheatController { private get; set; }
        [Dependency]
        public LocalizationController LocalizationController { private get; set; }

        protected override void Awake()
		{
			base.Awake ();
			UserController = new LazyDependency<Controllers.UserController> ();
			animator = GetComponent<Animator> ();
		}

		void OnEnable ()
		{
			GameEvents.Resource [ResourceEventType.Changed] += resourceChanged;
			// Before Needed is set, needed is null and Available would dereference it, so the
			// refresh waits.
			if (needed != null && Available != null) {
				refreshAnimator ();
			}
		}

		void OnDisable ()
		{
			GameEvents.Resource [ResourceEventType.Changed] -= resourceChanged;
		}

		private void resourceChanged (IResource resource)
		{
			// Changes to other resource kinds are ignored, so the row refreshes only for its own
			// kind.
			if (needed != null && needed.sameTypeAs (resource)) {
				enoughValid = false;
				available = null;
				refresh ();
			}
		}

		private void refreshAnimator ()
		{
			// Example: available 3 and needed 5 set Enough to false; 5 and 5 set it to true.
			animator.SetBool (EnoughParam, Available.Amount >= needed.Amount);
		}

		protected virtual void refresh ()
		{
			refreshAnimator ();
			// For example, 3 held of 5 needed renders as 3/5.
			Amount.text = Available.Amount + "/" + needed.Amount;
            buildUp.force();
            SpriteLoader.LoadSpriteToImageAsync(needed.Kind, Icon, true);
		}

		public IResource Needed
		{
			set
			{
				needed = value;
				enoughValid = false;
				available = null;
				refresh ();
			}
		}

		public void showHint ()
		{
		    var kind = this.needed.Kind;
            // The description key is the kind plus _desc, so kind wood gives wood_desc.
            this.HintsBank.CommonHintA.Description.text = kind + "_desc";
		    this.HintsBank.CommonHintA.show(Icon.rectTransform, kind);
		}

		protected bool Enough
		{
			get
			{
				if (!enoughValid) {
					enough = Available.greaterOrEqual (needed);
					enoughValid = true;
				}
				return enough;
			}
		}

		protected IResource Available
		{
			get
			{
				if (available == null) {
					available = UserController.Force.getResource (needed.Kind);
				}
				return available;
			}
		}
	}
}
