/*
 * Points a tutorial arrow at an object's on-screen rect. The arrow starts hidden, sits on the rect
 * centre, and is turned to face away from the screen's top-left corner.
 */
using System;

using UnityEngine;
using UnityDI;

using Controllers;

namespace UIControllers
{
	public class TutorialArrowUIController : DependentBehaviour
	{
		
		protected override void Awake()
		{
			base.Awake();
			IoC.IoCContainer.RegisterInstance(this);

			gameObject.SetActive(false);
		}


		public void display(IAbstractObjectController objectController)
		{
			this.gameObject.SetActive(true);

			// Viewport (0,1) is the top-left corner, converted to screen pixels.
			Vector2 origin = Camera.main.ViewportToScreenPoint(new Vector2(0, 1.0f));
			Vector2 destination = objectController.ScreenRect.center;

			this.transform.position = destination;
			// This is the angle of the vector from origin to destination, in degrees around z. For
			// example, (0,1080) to (960,540) gives atan2(-540,960), about -29.4°.
			this.transform.localRotation = Quaternion.Euler(0.0f, 0.0f, (float)Math.Atan2((destination.y - origin.y), (destination.x - origin.x)) * 180.0f / (float)Math.PI);
		}

		
		public void hide()
		{
			this.gameObject.SetActive(false);
		}
	}
}
