/*
 * Drives a tutorial hand for shop dragging through Animator triggers. moveFromTo places the hand,
 * records the destination and fires Display. forceHide fires a trigger but leaves the object
 * active.
 */
using UnityEngine;
using UnityDI;

using Controllers;

namespace UIControllers
{
	public class TutorialShopDragHandUIController : DependentBehaviour
	{
		/// <summary>
		/// The hashes are computed once and shared by every instance for SetTrigger calls.
		/// </summary>
		public static int DestinationReachedParam = Animator.StringToHash("Destination Reached");

		public static int DisplayParam = Animator.StringToHash("Display");

		public static int ForceHideParam = Animator.StringToHash("Force Hide");

		public Vector2 Destination {private set; get;}
		

		protected override void Awake()
		{
			base.Awake();
			IoC.IoCContainer.RegisterInstance(this);

			this.hide();
		}
		

		public void display()
		{
			this.gameObject.SetActive(true);
			this.GetComponent<Animator>().SetTrigger(DisplayParam);
		}


		public void hide()
		{
			this.gameObject.SetActive(false);
		}


		public void forceHide()
		{
			this.GetComponent<Animator>().SetTrigger(ForceHideParam);
		}


		public void moveFromTo(Vector2 from, Vector2 to)
		{
			this.transform.position = from;
			// Destination is only stored here; this class never moves the hand toward it.
			this.Destination = to;
			this.display();
		}
	}
}
