/*
 * A building controller for the mailbox. It registers itself in the IoC container, shows or hides
 * its icon UI on request, and informs the gifts controller after product collection. Its
 * interactor routes focus to the gifts controller only while the building is Idle; in any other
 * state the normal building focus runs.
 */
using Controllers;
using Lazy;
using model = Models;

public class MailboxController : BuildingController
{
	LazyDependency<MailboxIconUIController> _mailboxIconUIController = new LazyDependency<MailboxIconUIController> ();
	LazyDependency<GiftsController> _giftsController = new LazyDependency<GiftsController> ();

	protected MailboxIconUIController mailboxIconUIController { get { return _mailboxIconUIController.Force; } }
	protected GiftsController giftsController { get { return _giftsController.Force; } }

	protected override void Awake ()
	{
		base.Awake ();
		IoC.IoCContainer.RegisterInstance (this);
	}

	protected override IObjectInteractor createDefaultInteractor()
	{
		return new MailboxInteractor (this);
	}

	public void displayNotification ()
	{
		// Pushes the icon only when peekUI finds none, so repeated calls do not stack it.
		if (peekUI<MailboxIconUIController> () == null) {
			pushUI<MailboxIconUIController> (mailboxIconUIController);
		}
	}

	public void hideNotification ()
	{
		if (peekUI<MailboxIconUIController> () != null) {
			popUI ();
		}
	}

	public override void collectProduct ()
	{
		base.collectProduct ();

		giftsController.onMailboxBuilt ();
	}

	public class MailboxInteractor : BuildingController.BuildingInteractor<MailboxController>
	{
		LazyDependency<GiftsController> _giftsController = new LazyDependency<GiftsController> ();

		public MailboxInteractor (MailboxController controller) : base(controller) {
		}

		protected GiftsController giftsController { get { return _giftsController.Force; } }

		public override void OnFocused() {
			if (controller.Model.State == model.BuildingState.Idle) {
				giftsController.onMailboxFocused ();
			} else {
				base.OnFocused ();
			}
		}
	}
}
