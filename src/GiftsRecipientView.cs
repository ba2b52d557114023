/*
 * A single recipient row: the view model fills the avatar and name, and the send button reports
 * that recipient's uid through OnSend.
 */
using UnityEngine.UI;

using Controllers;

public struct GiftsRecipientViewModel
{
	public string uid;
	public string name;
	public string avatarUrl;

	public GiftsRecipientViewModel(string uid, string name, string avatarUrl)
	{
		this.uid = uid;
		this.name = name;
		this.avatarUrl = avatarUrl;
	}
}

public class GiftsRecipientView: LoggableBehaviour
{
	private GiftsRecipientViewModel _viewModel;
	
	public AvatarImage avatarImage;
	public Text nameText;
	public OnSendGiftEvent OnSend;

	public GiftsRecipientViewModel viewModel
	{
		set
		{
			// The model is kept so that a later button click knows which uid to report.
			_viewModel = value;
			avatarImage.url = value.avatarUrl; 
			nameText.text = value.name;
		}
	}

	public void onSendButtonClick()
	{
		// OnSend is assigned by the parent list, so every row reports to the same event.
		OnSend.Invoke(_viewModel.uid);
	}
}
