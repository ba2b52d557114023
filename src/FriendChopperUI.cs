/*
 * Chopper item that ignores drags and shows its hint when tapped.
 */
using Controllers;
using UIControllers;


public class FriendChopperUI : DraggableItemUIController {
	public override void dragged() {}
	public override void tapped() {
		Hint.display();
	}
}
