/*
 * Shows the incoming gifts panel from a view model, choosing between the gift list, a no-gifts
 * message and a plain background based on social connection and gift count. Gift rows come from a
 * pool created in Awake. Each display releases the previous rows, takes one pooled view per gift
 * and wires it to the shared accept event, then has the row painter recolour the rows.
 */
using System;
using Controllers;
using UIControllers;
using UnityEngine;
using UnityEngine.UI;

public class GiftsIncomingView : LoggableBehaviour
{
	public Text titleText;
	public GiftsConnectSocialView connectSocial;
	public GameObject background;
	public GameObject noGifts;
	public GameObject giftsContainer;
	public GiftsIncomingGiftView giftPrototype;
	public RowPainter rowPainter;
	public OnAcceptGiftEvent onAcceptGift;
	private ListItemViewPool<GiftsIncomingGiftView> pool;

	protected override void Awake()
	{
		base.Awake();
		this.pool = new ListItemViewPool<GiftsIncomingGiftView>(giftPrototype, giftsContainer);
	}

	private void OnDisable()
	{
		// The view and its rows are already inactive here, so this finds none; display releases the
		// rows before it fills them again.
		pool.releaseActive();
	}

	public void display(GiftsIncomingViewModel viewModel)
	{
		gameObject.SetActive(true);
		connectSocial.viewModel = viewModel.connectSocial;
		titleText.text = viewModel.title;
		bool hasGifts = viewModel.gifts.Count > 0;
		// Example: connected with 0 gifts shows the background and noGifts, while not connected
		// shows only the background, whatever the count.
		bool displayGifts = viewModel.connectSocial.isSocialConnected && hasGifts;
		giftsContainer.SetActive(displayGifts);
		background.SetActive(!displayGifts);
		noGifts.SetActive(viewModel.connectSocial.isSocialConnected && !hasGifts);
		if(displayGifts) {
			pool.releaseActive();
			// Starts at 1, so the first gift lands after the container's first child.
			var index = 1;
			foreach(var giftViewModel in viewModel.gifts) {
				GiftsIncomingGiftView viewGift = pool.get();
				viewGift.transform.SetSiblingIndex(index++);
				viewGift.viewModel = giftViewModel;
				viewGift.onAccept = onAcceptGift;
			}
			rowPainter.repaint();
		}
	}

	public void hide()
	{
		gameObject.SetActive(false);
	}

	public bool isDisplayed
	{
		get { return gameObject.activeInHierarchy; }
	}

	public GiftsIncomingGiftView getGiftView(int id)
	{
		// Searches only active children and returns null when no gift has this id.
		return Array.Find(GetComponentsInChildren<GiftsIncomingGiftView>(), giftView => giftView.viewModel.id == id);
	}
}
