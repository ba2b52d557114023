/*
 * Gesture context for harvesting seedbeds while visiting a friend. Seedbeds picked up by the
 * panning base are harvested only when ripe and when the friend action is accepted.
 */
using UnityEngine;
using TouchScript.Gestures;

using Controllers;
using IoC;

public class FriendHarvestGesturesContext : FriendPanningGesturesContext<SeedbedController> {
	protected override void Awake() {
		base.Awake();
		IoCContainer.RegisterInstance<FriendHarvestGesturesContext>(this);
	}

	protected override int Layer {
		get { return 2048; }
	}

	/// <summary>
	/// Unripe seedbeds are skipped with no message. A ripe one is emptied of crops only when
	/// applyFriendAction returns true; otherwise a no_friend_actions message floats over it.
	/// </summary>
	protected override void handleObject(SeedbedController objectController) {
		base.handleObject(objectController);
		if (objectController.Model.State == Models.SeedbedState.Ripe) {
			if (friendsController.applyFriendAction(friendsController.currentFriend, new FriendAction(friendsController.currentFriend, objectController.Model.Id, FriendActionSubject.HarvestSeedbed))) {
				objectController.turnOutOfCrops();
			} else {
				flyingMessageController.emit("no_friend_actions", objectController);
			}
		}
	}
}
