/*
 * Gesture context for chopping garbage while visiting a friend. Objects picked up by the panning
 * base are chopped only when they are choppable and the friend action is accepted.
 */
using UnityEngine;
using TouchScript.Gestures;

using Controllers;
using IoC;

public class FriendChopGesturesContext : FriendPanningGesturesContext<GarbageController> {
	protected override void Awake() {
		base.Awake();
		IoCContainer.RegisterInstance<FriendChopGesturesContext>(this);
	}

	protected override int Layer {
		get { return 512; }
	}

	/// <summary>
	/// Garbage that can't be chopped is skipped with no message. When applyFriendAction returns
	/// false, the object stays as it is and a no_friend_actions message floats over it.
	/// </summary>
	protected override void handleObject(GarbageController objectController) {
		base.handleObject(objectController);
		if (objectController.couldBeChopped()) {
			if (friendsController.applyFriendAction(friendsController.currentFriend, new FriendAction(friendsController.currentFriend, objectController.Model.Id, FriendActionSubject.ChopGarbage))) {
				objectController.chop();
			} else {
				flyingMessageController.emit("no_friend_actions", objectController);
			}
		}
	}
}
