/*
 * Holds everything the send-gifts tab shows: a title, the sending progress, the recipient list and
 * the social-connect block, each as its own view model.
 */
using UnityEngine;

using Controllers;

public struct GiftsSendViewModel
{
	public string title;
	public GiftsSendingProgressViewModel sendingProgress;
	public GiftsRecipientsViewModel recipients;
	public GiftsConnectSocialViewModel connectSocial;

	public GiftsSendViewModel(
		string title,
		GiftsSendingProgressViewModel sendingProgress,
		GiftsRecipientsViewModel recipients,
		GiftsConnectSocialViewModel connectSocial
	)
	{
		this.title = title;
		this.sendingProgress = sendingProgress;
		this.recipients = recipients;
		this.connectSocial = connectSocial;
	}
}
