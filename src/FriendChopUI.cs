/*
 * Drag UI for chopping on a friend's planet; dragging switches to FriendChopGesturesContext.
 */
using Controllers;
using UIControllers;
 
using IoC;
using Lazy;


public class FriendChopUI : FriendPanningActionUI<GarbageController, FriendChopGesturesContext> {
	protected override void Awake() {
		base.Awake();
		IoCContainer.RegisterInstance<FriendChopUI>(this);
	}
}
