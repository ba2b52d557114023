/*
 * Turns the three tab flags into button states: each flag is copied straight to its button's
 * interactable property.
 */
using UnityEngine.UI;

using Controllers;

public struct GiftsTabsViewModel
{
	public bool sendPressed;
	public bool incomingPressed;
	public bool chestsPressed;

	public GiftsTabsViewModel(bool sendPressed, bool incomingPressed, bool chestsPressed)
	{
		this.sendPressed = sendPressed;
		this.incomingPressed = incomingPressed;
		this.chestsPressed = chestsPressed;
	}
}

public class GiftsTabsView: LoggableBehaviour
{
	public Button sendButton;
	public Button receiveButton;
	public Button chestsButton;

	public GiftsTabsViewModel viewModel
	{
		set
		{
			sendButton.interactable = value.sendPressed;
			receiveButton.interactable = value.incomingPressed;
			chestsButton.interactable = value.chestsPressed;
		}
	}
}
