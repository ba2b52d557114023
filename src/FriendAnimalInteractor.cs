/*
 * Lets a visitor collect an animal's product with a tap. The shared tap logic applies a
 * CollectAnimalProduct action only while the animal is Full, then pops the icon UI and makes the
 * animal hungry.
 */
using Controllers;
using Models;


public class FriendAnimalInteractor : FriendTapInteractor<AnimalController> {
	public FriendAnimalInteractor(AnimalController controller) : base(controller) {}

	protected override int getObjectId() {
		return controller.Model.Id;
	}

	protected override FriendActionSubject getFriendActionSubject() {
		return FriendActionSubject.CollectAnimalProduct;
	}

	protected override bool isControllerSuitable() {
		return controller.Model.State == AnimalState.Full;
	}

	protected override void turnControllerIdleState() {
		base.turnControllerIdleState();
		controller.turnHungry();
	}
}
