/*
 * Renders one quest target: localized description, progress counter and hint button label, and
 * drives its animator to the Complete, With Hint or Without Hint trigger from the target's state.
 */
using Controllers;

using UIComponents;

using UnityEngine;
using UnityEngine.UI;

namespace UIControllers
{
	public class QuestTargetUIController : DependentBehaviour
	{
		public static int						CompleteParam = Animator.StringToHash ("Complete");
		public static int						WithHintParam = Animator.StringToHash ("With Hint");
		public static int						WithoutHintParam = Animator.StringToHash ("Without Hint");

		private Lazy.LazyDependency<LocalizationController>  _localizationController = new Lazy.LazyDependency<LocalizationController>();
		protected LocalizationController		localizationController	{ get { return _localizationController.Force; } }

		private IQuestsHint						questHint;
		private Animator						animator;

		private Models.QuestTargetModel			target;
		public LocalizableText      			Description;
		public Text								Counter;
		public Text            					HintButtonLabel;
		public RectTransform					Delimiter;

		protected override void Awake () {
			base.Awake();

			this.animator = this.GetComponent < Animator > ();
		}

		public Models.QuestTargetModel Target {
			set {
				this.target = value;

				// Replaces the __COUNT__ placeholder in the localized text with the needed count.
				string description = this.localizationController[this.target.Id].Replace("__COUNT__", this.target.NeededCount.ToString());
				this.Description.RawText = description;
				// A complete target shows needed/needed, such as 5/5, whatever Count holds.
				this.Counter.text = string.Format("{0}/{1}", this.target.IsComplete ? this.target.NeededCount : this.target.Count, this.target.NeededCount);

				// A hint object is built for each target, and the button runs it through
				// hintButtonTap.
				this.questHint = QuestHintsFactory.create(this.target);
				this.HintButtonLabel.text = this.questHint.ShortDesc;

				this.refreshAnimator();
			}
		}

		private void refreshAnimator () {
			// Complete takes priority over hint availability; otherwise the hint's CanPerform
			// chooses between the two hint triggers.
			this.animator.SetTrigger(this.target.IsComplete ? CompleteParam : (this.questHint.CanPerform ? WithHintParam : WithoutHintParam));
		}

		void OnEnable () {
			// Reapplies the trigger when the object is re-enabled, but only once Started is true.
			if (Started)
				this.refreshAnimator ();
		}

		public void hintButtonTap () {
			this.questHint.run();
		}
	}
}
