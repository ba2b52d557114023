using IoC;

namespace UIControllers
{
	/// <summary>
	/// Dialog of the current global quest.
	/// </summary>
	public class GlobalQuestsUIController : DialogUIController
	{
		protected override void Awake()
		{
			base.Awake();
			IoCContainer.RegisterInstance(this);
		}
	}
}
