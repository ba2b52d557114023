/*
 * Sets and clears the animator's "Show Notification" boolean, so an object's notification
 * animation can be turned on and off through the controller interface.
 */
using UnityEngine;

namespace Controllers {
	public class ObjectWithNotificationAnimationController : DefaultObjectAnimationController, IObjectAnimationController, IObjectWithNotificationAnimationController {
		private static int ShowNotificationParam = Animator.StringToHash("Show Notification");

		public void hideNotification() {
			animator.SetBool(ShowNotificationParam, false);
		}

		public void showNotification() {
			animator.SetBool(ShowNotificationParam, true);
		}
	}
}
