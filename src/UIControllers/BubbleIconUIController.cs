using Controllers;

namespace UIControllers
{
	/// <summary>
	/// Bubble hanging over an object of type TController.
	/// </summary>
	public abstract class BubbleIconUIController<TController> : GenericIconUIController<TController>, IBubbleIconUIController
		where TController : class, IAbstractObjectController
	{
		public void baseHide()
		{
			base.hide();
		}
	}
}
