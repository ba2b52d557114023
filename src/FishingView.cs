/*
 * Renders the fishing dialog as pooled bait entries plus one catch panel, and can redraw a single
 * bait entry when the selection changes.
 */
using System;
using System.Collections.Generic;
using UIControllers;
using UnityEngine;
using UnityEngine.UI;

public struct FishingViewModel
{
	public List<FishingBaitViewModel> baits;
	public FishingCatchViewModel currentCatch;

	public FishingViewModel(List<FishingBaitViewModel> baits, FishingCatchViewModel currentCatch)
	{
		this.baits = baits;
		this.currentCatch = currentCatch;
	}
}

public class FishingView : AbstractDialogViewController<FishingViewModel>
{
    public FishingBaitView baitPrototype;
    public Transform baitsContainer;
    public ScrollRect baitsScroll;
	public FishingCatchView catchView;
	public FishingBaitOnClick onBaitClick;

	private ListItemViewPool<FishingBaitView> pool;

	protected override void Awake()
	{
		pool = new ListItemViewPool<FishingBaitView>(baitPrototype, baitsContainer);
		
		base.Awake();
	}
	
	void OnDisable()
	{
	}

	/// <summary>
	/// Each bait gets a view from the pool, along with its model and the shared click handler. The
	/// catch panel is set last.
	/// </summary>
	public override void display(FishingViewModel viewModel)
	{
		base.display(viewModel);
		foreach(var baitViewModel in viewModel.baits)
		{
			FishingBaitView view = pool.get();
			view.viewModel = baitViewModel;
			view.onClick = onBaitClick;
		}
		catchView.viewModel = viewModel.currentCatch;
	}

	/// <summary>
	/// Finds the child bait view whose current model Equals the argument and reassigns that model.
	/// The argument must therefore compare equal to a model already shown.
	/// </summary>
	public void refreshBait(FishingBaitViewModel baitViewModel)
	{
		// находим active-представление
		FishingBaitView apparance = Array.Find(baitsContainer.GetComponentsInChildren<FishingBaitView>(), delegate(FishingBaitView testedBaitView) 
		                                       {
			return testedBaitView.viewModel.Equals(baitViewModel);
		});
		// устанавливаем новое состояние
		apparance.viewModel = baitViewModel;
	}

	/// <summary>
	/// Releases the bait views and the catch panel's pool before base.hide runs.
	/// </summary>
	public override void hide()
	{
		pool.releaseActive();
		catchView.freePool();
		base.hide();
	}
}
