/*
 * Shows a title and one icon for each gift slot. Setting the view model reuses the icon views
 * already under the container in child order, and takes extra ones from a pool only when the model
 * has more slots than there are children. Each icon then gets its own sent or unsent model.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

using Controllers;


public struct GiftsSendingProgressViewModel
{
	public string title;
	public List<GiftsSendingProgressGiftViewModel> gifts;

	public GiftsSendingProgressViewModel(string title, List<GiftsSendingProgressGiftViewModel> gifts)
	{
		this.title = title;
		this.gifts = gifts;
	}
}

public class GiftsSendingProgressView: LoggableBehaviour
{
	public RectTransform giftsContainer;
	public GiftsSendingProgressGiftView giftPrototype;
	public Text titleText;

	private GameObjectsPool<GiftsSendingProgressGiftView> pool;

	private Lazy.LazyDependency<LocalizationController> _localizationController = new Lazy.LazyDependency<LocalizationController>();
	protected LocalizationController localizationController
	{
		get
		{ return _localizationController.Force; }
	}

	protected override void Awake()
	{
		base.Awake();

		// Created in Awake, so the pool is there when viewModel is assigned before Start has run.
		pool = new GameObjectsPool<GiftsSendingProgressGiftView>(giftPrototype);
	}

	public GiftsSendingProgressViewModel viewModel
	{
		set
		{
			titleText.text = value.title;

			// Looks up existing children on each set. With 3 children and 5 slots, children 0 to 2
			// are reused and 2 new views come from the pool.
			var existingGifts = giftsContainer.GetComponentsInChildren<GiftsSendingProgressGiftView>();
			for(var i = 0; i < value.gifts.Count; i++)
			{
				GiftsSendingProgressGiftView giftView;
				if(i < existingGifts.Length)
				{
					giftView = existingGifts[i];
				}
				else
				{
					giftView = pool.Get();
					// Passing false keeps the layout values of the pooled view, so it is placed as
					// a UI child and not at its old world position.
					giftView.transform.SetParent(giftsContainer, false);
				}

				giftView.viewModel = value.gifts[i];
			}
		}
	}
}
