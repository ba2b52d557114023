/*
 * Shows an animated tutorial hand centred on a UI element. display stores the element, activates
 * the hand, enables its Animator and places it. While the hand is enabled, each camera move
 * recomputes the position from the stored element.
 */
using UnityEngine;
using UnityDI;

using Controllers;
using Events;

namespace UIControllers
{
	public class TutorialHandUIController : DependentBehaviour
	{
		public Component component {private set; get;}

		Animator animator;


		protected override void Awake()
		{
			base.Awake();
			IoC.IoCContainer.RegisterInstance(this);

			// animatorEnabled reads and writes this Animator, so the same object needs one.
			this.animator = this.GetComponent<Animator>();

			// Deactivating here also unsubscribes the camera handler via OnDisable.
			this.hide();
		}

		private void OnEnable()
		{
			GameEvents.Camera[CameraEventType.Moved] += onCameraMoved;
		}
		private void OnDisable()
		{
			GameEvents.Camera[CameraEventType.Moved] -= onCameraMoved;
		}

		private void onCameraMoved()
		{
			refreshPosition(component);
		}

		private void refreshPosition(Component component)
		{
			Vector3[] corners = new Vector3[4];
			(component.transform as RectTransform).GetWorldCorners(corners);

			// GetWorldCorners gives bottom-left, top-left, top-right and bottom-right. For x
			// 100..300 and y 50..150, the hand sits at (200,100).
			this.transform.position = new Vector2((corners[0].x + corners[3].x) / 2.0f, (corners[0].y + corners[1].y) / 2.0f);
		}

		public void display(Component component)
		{
			this.component = component;
			this.gameObject.SetActive(true);
			this.animatorEnabled = true;

			this.refreshPosition(component);
		}

		public void hide()
		{
			this.gameObject.SetActive(false);
		}

		public bool animatorEnabled
		{
			set
			{
				this.animator.enabled = value;
			}
			get
			{
				return this.animator.enabled;
			}
		}
	}
}
