/*
 * Sickle item that ignores drags and shows its hint when tapped.
 */
using UnityEngine;

using Controllers;
using UIControllers;


public class FriendSickleUI : DraggableItemUIController {
	public override void dragged() {}
	public override void tapped() {
		Hint.display();
	}
}
