/*
 * Lets a visitor collect a pond's output with a tap. It uses the CollectCraftProduct subject and
 * the CraftFinished check, then pops the icon UI and idles the pond.
 */
using Controllers;
using Models;


public class FriendPondInteractor : FriendTapInteractor<PondController> {
	public FriendPondInteractor(PondController controller) : base(controller) {}

	protected override int getObjectId() {
		return controller.Model.Id;
	}

	protected override FriendActionSubject getFriendActionSubject() {
		return FriendActionSubject.CollectCraftProduct;
	}

	protected override bool isControllerSuitable() {
		return controller.Model.State == BuildingState.CraftFinished;
	}

	protected override void turnControllerIdleState() {
		base.turnControllerIdleState();
		controller.turnIdle();
	}
}
