/*
 * Builds the fishing dialog from the fishing crafts in the models directory. Each craft becomes a
 * bait entry, and the selected bait decides which catch panel is shown. displayFishingDialog
 * assembles the bait list and the first catch panel, onBaitClick swaps the selection and rebuilds
 * the catch panel, and onCatchButtonClick starts production on the pond for the selected bait's
 * craft. selectedBait persists between openings of the dialog.
 */
using System;
using System.Collections.Generic;
using Controllers;
using IoC;
using Lazy;
using Models;
using UIControllers;
using UnityEngine;
using Utils;

public class FishingController : LoggableBehaviour
{
	public FishingView view;
	public Color enoughBaitColor;
	public Color notEnoughBaitColor;
	public float scrollButtonInpulse;
	/// <summary>
	/// When set before display, the first fishing craft whose products include an item with this
	/// icon kind becomes the selected bait, and the field is cleared once matched.
	/// </summary>
	public string fishForSelectAfterDisplay;

	/// <summary>
	/// A value-type copy, so later changes to a local bait model do not reach it.
	/// </summary>
	private FishingBaitViewModel? selectedBait;

	private LazyDependency<GesturesContextManager> _gesturesContextManager = new LazyDependency<GesturesContextManager>();
	protected GesturesContextManager gesturesContextManager{get{return _gesturesContextManager.Force;}}
	private LazyDependency<ObjectFocusGesturesContext> _objectFocusGesturesContext = new LazyDependency<ObjectFocusGesturesContext>();
	protected ObjectFocusGesturesContext objectFocusGesturesContext{get{return _objectFocusGesturesContext.Force;}}
	private LazyDependency<PondController> _pondController = new LazyDependency<PondController>(true);
	protected PondController pondController{get{return _pondController.Force;}}
	
	private LazyDependency<ModelsDirectory> _modelsDirectory = new LazyDependency<ModelsDirectory>(true);
	protected ModelsDirectory modelsDirectory{get{return _modelsDirectory.Force;}}

	private LazyDependency<UserController> _userController = new LazyDependency<UserController>(true);
	protected UserController userController{get{return _userController.Force;}}
	
	/// <summary>
	/// Registration lets other components resolve this instance through IoCContainer, as
	/// FishingTester does.
	/// </summary>
	void OnEnable()
	{
		IoCContainer.RegisterInstance<FishingController>(this);
	}

	/// <summary>
	/// Icon and counter come from the craft's first ingredient. The counter reads owned/needed,
	/// e.g. "3/5" when the user holds 3 and the recipe takes 5, and is null while the craft's
	/// conditions are unmet. The entry is locked unless the craft is available and its conditions
	/// are met.
	/// </summary>
	private FishingBaitViewModel getBaitViewModel(CraftGeneralModel craftGeneralModel, bool isSelected = false)
	{
		IResource cost = craftGeneralModel.Ingredients[0];
		IResource inventarized = userController.getResource(cost.Kind);
		FishingBaitViewModel viewModel = new FishingBaitViewModel()
		{
			craftKind = craftGeneralModel.Kind,
			isSelected = isSelected,
			isLocked = !(craftGeneralModel.IsAvailable && craftGeneralModel.Conditions.Met),
			icon = cost.Kind,
			counter = craftGeneralModel.Conditions.Met ? string.Format("{0}/{1}", inventarized.Amount, cost.Amount) : null,
			counterColor = userController.enough(cost) ? enoughBaitColor : notEnoughBaitColor
		};
		return viewModel;
	}
	
	/// <summary>
	/// Product amounts and the catch button need the craft to be available with its conditions met,
	/// the time needs only met conditions, the level appears only while conditions are unmet, and
	/// comingSoon marks unavailable crafts.
	/// </summary>
	private FishingCatchViewModel getCatchViewModel(string kind)
	{
		List<FishingCatchItemViewModel> catchItems = new List<FishingCatchItemViewModel>();

		CraftGeneralModel craft = modelsDirectory.Crafts.Find(delegate(CraftGeneralModel testedCraft) {return testedCraft.Kind==kind;});
		foreach(var fishCost in craft.Product)
		{
			catchItems.Add(new FishingCatchItemViewModel(
				fishCost.Kind,
				craft.IsAvailable && craft.Conditions.Met ? fishCost.Amount.ToString() : null
			));
		}

		LevelConditionModel levelCondition = craft.Conditions.Find(delegate(ICondition testedCondition) {return testedCondition is LevelConditionModel;}) as LevelConditionModel;

		return new FishingCatchViewModel()
		{
			bait = getBaitViewModel(craft, true),
			items = catchItems,
			time = craft.Conditions.Met ? craft.Time.toDateString(): null,
			level = levelCondition!=null && !craft.Conditions.Met ? levelCondition.Level.ToString() : null,
			comingSoon = !craft.IsAvailable,
			displayButton = craft.IsAvailable && craft.Conditions.Met
		};
	}
	
	public void displayFishingDialog()
	{
		List<FishingBaitViewModel> baits = new List<FishingBaitViewModel>();
		foreach(var craft in modelsDirectory.Crafts)
		{
			if(craft.type != CraftType.Fishing)
				continue;

			FishingBaitViewModel baitViewModel = getBaitViewModel(craft);
			if(!string.IsNullOrEmpty(fishForSelectAfterDisplay))
			{
				// выбор наживки по рыбе
				List<FishingCatchItemViewModel> catchItems = getCatchViewModel(baitViewModel.craftKind).items;
				foreach(var catchItem in catchItems)
				{
					if(catchItem.icon == fishForSelectAfterDisplay)
					{
						// selectedBait is copied before isSelected is set, so the stored copy
						// keeps isSelected false.
						selectedBait = baitViewModel;
						baitViewModel.isSelected = true;
						fishForSelectAfterDisplay = null;
						break;
					}
				}
			}

			// The default applies when nothing is selected yet or this bait equals the stored
			// selection, and only while no fish-based request is pending. On a first opening with
			// no request, the first fishing craft becomes selected.
			if(!selectedBait.HasValue || selectedBait.Value.Equals(baitViewModel))
			{
				// назначение наживки по умолчанию, если выбор не по рыбе
				// напомню: выбор наживки по рыбе может не сработать и тогда мы должны назначить обычную наживку
				if(string.IsNullOrEmpty(fishForSelectAfterDisplay))
				{
					selectedBait = baitViewModel;
					baitViewModel.isSelected = true;
				}
			}
			baits.Add(baitViewModel);
		}
		
		// The catch panel follows whatever bait is left in selectedBait after the loop.
		FishingCatchViewModel currentCatch = getCatchViewModel(selectedBait.Value.craftKind);
		view.display(new FishingViewModel(baits, currentCatch));
	}

	public void onCloseClick()
	{
		view.hide();
	}
	
	/// <summary>
	/// Clicking the selected bait again does nothing. Otherwise the old entry is redrawn
	/// unselected, the new one selected, and the catch panel is rebuilt for the new craft.
	/// </summary>
	public void onBaitClick(FishingBaitViewModel baitViewModel)
	{
		if(selectedBait.HasValue)
		{
			if(selectedBait.Value.Equals(baitViewModel))
				return;
		}
		
		view.refreshBait(selectedBait.Value.updateIsSelected(false));
		view.refreshBait(baitViewModel.updateIsSelected(true));
		selectedBait = baitViewModel;

		view.catchView.viewModel = getCatchViewModel(baitViewModel.craftKind);
	}

	/// <summary>
	/// Caps the normalized position at 0.99, then gives the bait scroll a positive horizontal
	/// velocity of scrollButtonInpulse. onRightScrollClick mirrors this with a floor of 0.01 and a
	/// negative velocity.
	/// </summary>
	public void onLeftScrollClick()
	{
		if(view.baitsScroll.horizontalNormalizedPosition > 0.99f )
			view.baitsScroll.horizontalNormalizedPosition = 0.99f;
		view.baitsScroll.velocity = new Vector2(scrollButtonInpulse,0f);
	}

	public void onRightScrollClick()
	{
		if(view.baitsScroll.horizontalNormalizedPosition < 0.01f )
			view.baitsScroll.horizontalNormalizedPosition = 0.01f;
		view.baitsScroll.velocity = new Vector2(-scrollButtonInpulse,0f);
	}
	
	/// <summary>
	/// Production starts first. The gesture context is pushed and the pond focused only if
	/// startProduction returns. A UserControllerResourceException from any step is swallowed, and
	/// the remaining steps are skipped.
	/// </summary>
	public void onCatchButtonClick()
	{
		try{
			CraftGeneralModel selectedCraft = modelsDirectory.Crafts.Find(delegate(CraftGeneralModel testedCraft) { return testedCraft.Kind==selectedBait.Value.craftKind; });
			pondController.startProduction(selectedCraft, new ProducerPreproductionUINotEnoughContext(pondController));
			gesturesContextManager.pushContext(objectFocusGesturesContext);
			objectFocusGesturesContext.Focus = pondController;
		}catch(UserControllerResourceException)
		{}
	}

	public void onSpeedupButtonClick()
	{
		pondController.speedupProduction();
	}
}
