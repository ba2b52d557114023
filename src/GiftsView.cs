/*
 * The gifts dialog: shows the tabs and then either the send panel or the incoming panel. Each view
 * model constructor sets one of send or incoming and leaves the other null, so display shows the
 * one that is set and hides the other. Input is turned off while the dialog is in the background
 * and on again when it returns to the foreground.
 */
using UnityEngine;
using UnityEngine.UI;

using Controllers;

public struct GiftsViewModel
{
	public GiftsTabsViewModel tabs;

	public GiftsSendViewModel? send;
    public GiftsIncomingViewModel? incoming;

    public GiftsViewModel(GiftsTabsViewModel tabs, GiftsSendViewModel send)
    {
        this.tabs = tabs;
        this.send = send;
        this.incoming = null;
    }

    public GiftsViewModel(GiftsTabsViewModel tabs, GiftsIncomingViewModel incoming)
    {
        this.tabs = tabs;
        this.send = null;
        this.incoming = incoming;
    }
}

public class GiftsView: AbstractDialogViewController<GiftsViewModel>
{
    public GiftsTabsView tabsView;
    public GiftsSendView sendView;
    public GiftsIncomingView incomingView;

	public override void display(GiftsViewModel viewModel)
	{
		base.display(viewModel);

		tabsView.viewModel = viewModel.tabs;

		// A default GiftsViewModel has both panels null, and in that case both are hidden.
		if(viewModel.send != null)
		{
			sendView.display(viewModel.send.Value);
		}
		else
		{
			sendView.hide();
		}

        if (viewModel.incoming != null)
        {
            incomingView.display(viewModel.incoming.Value);
        }
        else
        {
            incomingView.hide();
        }
	}

	public override void OnBackground()
	{
		Touchable = false;
	}

	public override void OnForeground()
	{
		Touchable = true;
	}
}
