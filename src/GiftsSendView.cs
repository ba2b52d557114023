using Controllers;
using UnityEngine.UI;

/// <summary>
/// The send tab of the gifts dialog: today's sending progress, the friends to send to and the
/// social-connect block.
/// </summary>
public class GiftsSendView : LoggableBehaviour
{
	public Text titleText;
	public GiftsSendingProgressView sendingProgress;
	public GiftsRecipientsView recipients;
	public GiftsConnectSocialView connectSocial;

	public void display(GiftsSendViewModel viewModel)
	{
		gameObject.SetActive(true);
		titleText.text = viewModel.title;
		sendingProgress.viewModel = viewModel.sendingProgress;
		recipients.viewModel = viewModel.recipients;
		connectSocial.viewModel = viewModel.connectSocial;
	}

	public void hide()
	{
		gameObject.SetActive(false);
	}

	public bool isDisplayed
	{
		get { return gameObject.activeInHierarchy; }
	}
}
