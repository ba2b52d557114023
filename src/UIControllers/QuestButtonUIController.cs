/*
 * A quest button that loads its quest's icon when Quest is set, reports taps to the injected
 * QuestOwnerUIController and plays its inflate animation through the Inflate trigger.
 */
using Controllers;
using Models;
using UIControllers;
using UnityDI;
using UnityEngine;
using UnityEngine.UI;

namespace UIControllers
{
	public class QuestButtonUIController : DependentBehaviour
	{
		public static int InflateParam = Animator.StringToHash ("Inflate");
		
		//properties
		private Animator animator;
		private QuestModel quest;

		//outlets
		public Image Icon;

		[Dependency]
		public SpritesLoader SpriteLoader { private get; set; }
		[Dependency]
		public QuestOwnerUIController QuestOwnerUIController { private get; set; }

		protected override void Awake ()
		{
			base.Awake ();
			animator = GetComponent<Animator> ();
		}

		public QuestModel Quest
		{
			get
			{
				return quest;
			}
			set
			{
				quest = value;
				// Forced before SpriteLoader is read. A null quest would fail on quest.Icon.
				buildUp.force();
				SpriteLoader.LoadSpriteToImageAsync (quest.Icon, Icon, true);
			}
		}

		public void tapped()
		{
			QuestOwnerUIController.questTapped (this);
		}

		public void inflate()
		{
			animator.SetTrigger (InflateParam);
		}
	}
}
