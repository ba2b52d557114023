/*
 * Bubble icon for a MailboxController that registers itself with IoCContainer on Awake and passes
 * clicks to the controller's interactor.
 */
using Events;
using IoC;
using Lazy;
using UIControllers;
using UnityDI;
using UnityEngine;
using UnityEngine.UI;

public class MailboxIconUIController : BubbleIconUIController<MailboxController> {

	protected override void Awake() {
		base.Awake();
		IoCContainer.RegisterInstance(this);
	}

	public void onClick() {
		ObjectController.Interactor.OnTapped();
	}
}
