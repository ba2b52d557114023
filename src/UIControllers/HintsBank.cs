using Controllers;
using IoC;

namespace UIControllers
{
	/// <summary>
	/// The hint balloons shared by all dialogs; any touch hides them.
	/// </summary>
	public class HintsBank : LoggableBehaviour
	{
		public DescriptionHintUIController CommonHintA;
		public DescriptionHintUIController CollectionHintUIController;

		protected override void Awake()
		{
			base.Awake();
			IoCContainer.RegisterInstance(this);
		}

		public void hideAllHints()
		{
			CommonHintA.hide();
			CollectionHintUIController.hide();
		}
	}
}
