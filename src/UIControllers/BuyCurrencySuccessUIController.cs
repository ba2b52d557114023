using IoC;
using Models;

namespace UIControllers
{
	/// <summary>
	/// Tells the player what a purchase has brought.
	/// </summary>
	public class BuyCurrencySuccessUIController : DialogUIController
	{
		public ResourceRendererUIController Resource;

		protected override void Awake()
		{
			base.Awake();
			IoCContainer.RegisterInstance(this);
		}

		public void display(IResource resource)
		{
			base.display();
			Resource.Resource = resource;
		}
	}
}
