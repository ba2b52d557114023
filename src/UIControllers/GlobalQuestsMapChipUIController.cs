/*
 * Map chip for one global quest Id. refresh() sets the animator's Complete bool when Id is at or
 * below the user's current global quest id. Start scales the label so its rect matches the chip's
 * rect.
 */
namespace UIControllers
{
	using Controllers;
	using UnityEngine;
	using UnityEngine.UI;
	using UnityDI;


	public class GlobalQuestsMapChipUIController: DependentBehaviour
	{
		public static int CompleteParam = Animator.StringToHash("Complete");
		private Animator animator;
		

		public int Id;
		public Text Label;

		public RectTransform RectTransform { get; private set; }
		[Dependency]
		public UserController UserController { private get; set; }


		protected override void Awake()
		{
			base.Awake();

			animator = GetComponent<Animator>();

			RectTransform = transform as RectTransform;
		}


		protected override void Start()
		{
			base.Start();

			var maxRect = (transform as RectTransform).rect;
			var labelRect = Label.rectTransform.rect;
			// Example: chip 100x50, label 200x25 gives scale (0.5, 2).
			Label.transform.localScale = new Vector2(maxRect.width / labelRect.width, maxRect.height / labelRect.height);
		}


		public void refresh()
		{
			// Injects dependencies first so UserController is set before it is read.
			buildUp.force();
			Complete = Id <= UserController.Model.GlobalQuest.GlobalId;
		}


		public bool Complete
		{

			set
			{
				animator.SetBool(CompleteParam, value);
			}
		}
	}
}
