/*
 * Shows the expected catch and a countdown while fishing runs, reusing catch item views from a
 * pool.
 */
using System.Collections.Generic;
using UnityEngine;
using Controllers;
using Lazy;
using UIControllers;

public struct FishingSpeedupViewModel
{
	public List<FishingCatchItemViewModel> catchItems;
	public FishingSpeedupCountdownViewModel countdown;
	
	public FishingSpeedupViewModel(List<FishingCatchItemViewModel> catchItems, FishingSpeedupCountdownViewModel countdown)
	{
		this.catchItems=catchItems;
		this.countdown=countdown;
	}
}

public class FishingSpeedupView : EmbracingUIController<IProducerController>
{
	public Transform catchItemsContainer;
	public FishingCatchItemView catchItemPrototype;
	public FishingSpeedupCountdownView countdown;

	private ListItemViewPool<FishingCatchItemView> pool;
	
	protected override void Awake()
	{
		pool = new ListItemViewPool<FishingCatchItemView>(catchItemPrototype, catchItemsContainer);

		base.Awake();
	}
	
	/// <summary>
	/// Returns every active catch item view to the pool whenever this view is disabled.
	/// </summary>
	void OnDisable()
	{
		pool.releaseActive();
	}

	/// <summary>
	/// Write-only. The countdown is updated first. Catch item models then go into pool slots 0, 1,
	/// 2 and so on, in list order.
	/// </summary>
	public FishingSpeedupViewModel viewModel
	{
		set
		{
			countdown.viewModel = value.countdown;
			int index = 0;
			foreach(var catchItemViewModel in value.catchItems)
			{
				FishingCatchItemView view = pool.get(index++);
				view.viewModel = catchItemViewModel;
			}
		}
	}
}
