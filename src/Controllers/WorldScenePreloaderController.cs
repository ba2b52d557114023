/*
 * Coroutine that removes the first preloader's loading screen, loads the World scene additively
 * while advancing this screen's percentage, and starts authorization only once loading has
 * finished.
 */
using System.Collections;

using UnityEngine;
using UnityEngine.SceneManagement;

using UIControllers;
using IoC;

namespace Controllers
{
	public class WorldScenePreloaderController : MonoBehaviour
	{

		public LoadingScreenUIController LoadingScreenUIController;
		public static float LoadingTimePart = 0.19f;

		private IEnumerator Start()
		{
			Destroy(IoCContainer.Resolve<UIScenePreloaderController>().LoadingScreenUIController.transform.parent.gameObject);
			var asyncOperation = SceneManager.LoadSceneAsync("World", LoadSceneMode.Additive);
			while (!asyncOperation.isDone)
			{
				// The bar continues from the first stage's share and adds up to 0.19 more;
				// progress 0.5 adds 0.095.
				LoadingScreenUIController.Percentage = UIScenePreloaderController.LoadingTimePart +
											   LoadingTimePart * asyncOperation.progress;
				yield return null;
			}

			LoadingScreenUIController.Percentage = UIScenePreloaderController.LoadingTimePart + LoadingTimePart;
			IoCContainer.Resolve<AuthorizationController>().authorize();
		}
		
	}
}
