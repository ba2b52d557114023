/*
 * Shows a friend's remaining action count. The view registers itself with the IoC container on
 * wake, and callers push an already formatted count string through the write-only viewModel
 * property.
 */
using UnityEngine;

using UnityEngine.UI;

using IoC;
using Controllers;

public struct FriendActionCounterViewModel {
	public string actionsRest;

	public FriendActionCounterViewModel(string actionsRest) {
		this.actionsRest = actionsRest;
	}
}

public class FriendActionCounterView : LoggableBehaviour {
	public Text actionCounterText;

	protected override void Awake() {
		base.Awake();
		IoCContainer.RegisterInstance<FriendActionCounterView>(this);
	}

	public FriendActionCounterViewModel viewModel {
		set {
			actionCounterText.text = value.actionsRest;
		}
	}

}
