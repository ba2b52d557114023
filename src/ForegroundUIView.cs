/*
 * Switches the foreground between home and friend objects. Assigning a view model activates the
 * object that matches its state and deactivates the other one. The view registers itself in the
 * IoC container on Awake.
 */
using UnityEngine;
using UnityEngine.UI;
using IoC;

public struct ForegroundUIViewModel {
	public ForegroundUIViewState state;
	
	public ForegroundUIViewModel(ForegroundUIViewState state) {
		this.state = state;
	}
}

public class ForegroundUIView : Controllers.LoggableBehaviour {

    public GameObject homeForegroud;
    public GameObject friendForeground;

	protected override void Awake() {
		base.Awake();
		IoCContainer.RegisterInstance(this);
	}
	
	/// <summary>
	/// A state that is neither Home nor Friend hides both objects.
	/// </summary>
	public ForegroundUIViewModel viewModel { set {
		homeForegroud.SetActive(value.state == ForegroundUIViewState.Home);
	    friendForeground.SetActive(value.state == ForegroundUIViewState.Friend);
	}}
}
