/*
 * Lets a visitor collect a building's reward with a tap. The action is applied only in the
 * Rewarded state, and on success the icon UI is popped and the building goes idle.
 */
using Controllers;
using Models;


public class FriendBuildingInteractor : FriendTapInteractor<BuildingController> {
	public FriendBuildingInteractor(BuildingController controller) : base(controller) {}

	protected override int getObjectId() {
		return controller.Model.Id;
	}

	protected override FriendActionSubject getFriendActionSubject() {
		return FriendActionSubject.CollectBuidingReward;
	}

	protected override bool isControllerSuitable() {
		return controller.Model.State == BuildingState.Rewarded;
	}

	protected override void turnControllerIdleState() {
		base.turnControllerIdleState();
		controller.turnIdle();
	}
}
