/*
 * Shows and hides an object's notification animation; both calls take no arguments.
 */
namespace Controllers
{
	public interface IObjectWithNotificationAnimationController
	{
		void showNotification();

		void hideNotification();
	}
}
