/*
 * Focus handling for garbage on a friend's planet. Taps do nothing by themselves, focusing pushes
 * the chop UI, and losing focus pops the top embracing UI.
 */
using Controllers;
using UIControllers;
using Models;

using Lazy;

public class FriendGarbageInteractor : IObjectInteractor {
	private GarbageController controller;

	private LazyDependency<FriendChopUI> _friendChopUI = new LazyDependency<FriendChopUI>(false);
	protected FriendChopUI friendChopUI {get{return _friendChopUI.Force;}}

	public FriendGarbageInteractor(GarbageController controller) {
		this.controller = controller;
	}

	public void OnTapped() {
	}

	/// <summary>
	/// Only garbage with resource left gets the UI, and not when an embracing UI is already on top,
	/// so focusing again doesn't stack a second copy.
	/// </summary>
	public void OnFocused() {
		if (controller.Model.RestResource > 0 && controller.peekUI<IEmbracingUIController>() == null) {
			controller.pushUI<FriendChopUI>(friendChopUI);
		}
	}

	public void OnLostFocus() {
		controller.popUI<IEmbracingUIController>();
	}

	public bool KeepInFocus {
		get {return true;}
	}

	public bool Focusable {
		get {return true;}
	}
}
