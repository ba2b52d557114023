/*
 * Base for the friend chop and harvest gesture contexts. It supplies the friends and
 * flying-message controllers they use and the cursor name shown while they are active. Subclasses
 * provide the layer and handleObject.
 */
using UnityEngine;
using TouchScript.Gestures;

using Controllers;
using Lazy;

public abstract class FriendPanningGesturesContext<T> : PanningGesturesContext<T> where T : IAbstractObjectController {

	private LazyDependency<FriendsController> _friendsController = new LazyDependency<FriendsController>();
	protected FriendsController friendsController {get{return _friendsController.Force;}}

	private LazyDependency<FlyingMessageController> _flyingMessageController = new LazyDependency<FlyingMessageController>();
	protected FlyingMessageController flyingMessageController {get{return _flyingMessageController.Force;}}

	private LazyDependency<ResourceHeapsController> _resourceHeapsController = new LazyDependency<ResourceHeapsController>();
	protected ResourceHeapsController resourceHeapsController {get{return _resourceHeapsController.Force;}}

	protected override string Cursor {
		get { return "main.friends.actions"; }
	}

	/// <summary>
	/// Returns false for any context passed in, so a friend panning context never reports itself as
	/// stackable.
	/// </summary>
	public override bool isStackableWithContext(GesturesContext deepenByContext) {
		return false;
	}
}
