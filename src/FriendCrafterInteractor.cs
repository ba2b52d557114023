/*
 * Lets a visitor collect finished craft output with a tap. The action is applied only in the
 * CraftFinished state, and on success the icon UI is popped and the crafter goes idle.
 */
using Controllers;
using Models;


public class FriendCrafterInteractor : FriendTapInteractor<CrafterController> {
	public FriendCrafterInteractor(CrafterController controller) : base(controller) {}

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
