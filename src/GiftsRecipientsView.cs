/*
 * Shows a list of gift recipients by taking row views from a pool. Setting the view model releases
 * the rows currently shown, then places one row per recipient, and each row sends to the shared
 * OnSendGift event. Rows go back to the pool when the object is disabled.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

using Controllers;

public struct GiftsRecipientsViewModel
{
	public List<GiftsRecipientViewModel> recipients;

	public GiftsRecipientsViewModel(List<GiftsRecipientViewModel> recipients)
	{
		this.recipients = recipients;
	}
}

[Serializable] public class OnSendGiftEvent: UnityEvent<string> {}

public class GiftsRecipientsView: LoggableBehaviour
{
	public RectTransform recipientsContainer;
	public GiftsRecipientView recipientPrototype;
	public OnSendGiftEvent OnSendGift;

    private ListItemViewPool<GiftsRecipientView> pool;
	
	protected override void Awake()
	{
		base.Awake();

		// The pool is created in Awake, so it exists before OnDisable or the viewModel setter can
		// use it.
		pool = new ListItemViewPool<GiftsRecipientView>(recipientPrototype, recipientsContainer);
	}

    private void OnDisable()
    {
        pool.releaseActive();
    }

    public GiftsRecipientsViewModel viewModel
	{
		set
		{
            // Returns the previous rows first, so a smaller list leaves no stale rows behind.
            pool.releaseActive();

            GiftsRecipientView view;
			int childIndex = 0;
			foreach(var recipientViewModel in value.recipients)
			{
                view = pool.get();
				view.OnSend = OnSendGift;
				view.viewModel = recipientViewModel;
				view.transform.SetParent(recipientsContainer, false);
				// Sets each row's position to match its place in the model; for example, the third
				// recipient gets sibling index 2.
				view.transform.SetSiblingIndex(childIndex++);
			}
		}
	}
}
