/*
 * Shared tap behavior for producer objects on a friend's planet. A tap applies one friend action
 * built from the subclass's object id and subject, and on success the object returns to idle.
 * These interactors are never focusable, so the planet context only calls OnTapped.
 */
using Controllers;
using UIControllers;
using Models;

using Lazy;

public abstract class FriendTapInteractor<T> : IObjectInteractor where T : IProducerController {
	protected T controller;

	private LazyDependency<ResourceHeapsController> _resourceHeapsController = new LazyDependency<ResourceHeapsController>();
	protected ResourceHeapsController resourceHeapsController {get{return _resourceHeapsController.Force;}}

	private LazyDependency<FriendsController> _friendsController = new LazyDependency<FriendsController>();
	protected FriendsController friendsController {get{return _friendsController.Force;}}

	protected abstract bool isControllerSuitable();
	protected abstract int getObjectId();
	protected abstract FriendActionSubject getFriendActionSubject();

	public FriendTapInteractor(T controller) {
		this.controller = controller;
	}

	/// <summary>
	/// Subclasses call this base first to pop the icon UI, then switch their own controller state.
	/// </summary>
	protected virtual void turnControllerIdleState() {
		controller.popUI<IIconUIController>();
	}

	public void OnTapped() {
		// isControllerSuitable is checked first, so applyFriendAction is never called for an
		// object in the wrong state. If applyFriendAction returns false, the object is left
		// unchanged.
		if (isControllerSuitable() && friendsController.applyFriendAction(friendsController.currentFriend, new FriendAction(friendsController.currentFriend, getObjectId(), getFriendActionSubject()))) {
			turnControllerIdleState();
		}
	}

	public void OnFocused() {}

	public void OnLostFocus() {}
	
	public bool KeepInFocus {
		get {return false;}
	}

	public bool Focusable {
		get {
			return false;
		}
	}
}
