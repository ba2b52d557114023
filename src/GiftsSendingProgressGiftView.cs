/*
 * Marks a gift icon as sent by fading it: alpha 125 when sent and 255 otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

using Controllers;

public struct GiftsSendingProgressGiftViewModel
{
	public bool sent;

	public GiftsSendingProgressGiftViewModel(bool sent)
	{
		this.sent = sent;
	}
}

public class GiftsSendingProgressGiftView: LoggableBehaviour
{
	public Image image;

	public GiftsSendingProgressGiftViewModel viewModel
	{
		set
		{
			// Keeps the current RGB of the image and replaces only the alpha.
			var color = (Color32)image.color;
			image.color = new Color32(color.r, color.g, color.b, (byte)(value.sent ? 125 : 255));
		} 
	}
}
