using Controllers;
using IoC;

namespace UIControllers
{
	/// <summary>
	/// Progress ring over an object held down before its arrangement starts.
	/// </summary>
	public class ArrangementPressProgressUIController : LoggableBehaviour
	{
		protected override void Awake()
		{
			base.Awake();
			IoCContainer.RegisterInstance(this);
			gameObject.SetActive(false);
		}

		public void show(IAbstractObjectController objectController)
		{
			gameObject.SetActive(true);
			transform.position = objectController.ScreenRect.center;
		}

		public void hide()
		{
			gameObject.SetActive(false);
		}
	}
}
