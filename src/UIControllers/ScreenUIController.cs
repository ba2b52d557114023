using Controllers;
using IoC;
using UnityEngine.UI;

namespace UIControllers
{
	/// <summary>
	/// The screen canvas that holds the panels framing world objects; it can blur the world
	/// behind a full-screen dialog.
	/// </summary>
	public class ScreenUIController : LoggableBehaviour
	{
		public Image Blur;

		protected override void Awake()
		{
			base.Awake();
			IoCContainer.RegisterInstance(this);
			Blur.gameObject.SetActive(false);
		}

		public void blurOn()
		{
			Blur.gameObject.SetActive(true);
		}

		public void blurOff()
		{
			Blur.gameObject.SetActive(false);
		}
	}
}
