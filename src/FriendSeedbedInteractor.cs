/*
 * Focus handling for seedbeds on a friend's planet. Only ripe seedbeds are focusable. Focusing
 * pushes the harvest UI, and losing focus pops the top embracing UI.
 */
using Controllers;
using UIControllers;
using Models;

using Lazy;

public class FriendSeedbedInteractor : IObjectInteractor {
	private SeedbedController controller;

	private LazyDependency<FriendHarvestUI> _friendHarvestUI = new LazyDependency<FriendHarvestUI>(false);
	protected FriendHarvestUI friendHarvestUI {get{return _friendHarvestUI.Force;}}

	public FriendSeedbedInteractor(SeedbedController controller) {
		this.controller = controller;
	}

	public void OnTapped() {
	}

	public void OnFocused() {
		// Skipped when an embracing UI is already on top, so focusing again doesn't stack a second
		// harvest UI.
		if (controller.peekUI<IEmbracingUIController>() == null) {
			controller.pushUI<FriendHarvestUI>(friendHarvestUI);
		}
	}

	public void OnLostFocus() {
		controller.popUI<IEmbracingUIController>();
	}

	public bool KeepInFocus { 
		get {return true;}
	}

	public bool Focusable {
		get {
			return controller.Model.State == SeedbedState.Ripe;
		}
	}
}
