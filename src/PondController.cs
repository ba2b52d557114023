/*
 * Controls the pond crafter and registers it in the container. Awake hides the overgrown pond.
 * Starting the production UI hides the fishing view. Focusing an Idle pond opens the fishing
 * dialog. Focusing during Craft pushes a speedup view that lists the catch and a countdown. That
 * countdown refreshes every second until focus is lost.
 */
using System;
using System.Collections.Generic;
using Lazy;
using Models;
using Utils;
using Controllers;
using Events;
using Prefabs;
using UIControllers;
using UnityEngine;

public class PondController : AbstractCrafterController<PondUIControllersBank>, IPondController
{
    private LazyDependency<OvergrownPond> _overgrownPond = new LazyDependency<OvergrownPond>();
    private LazyDependency<FishingController> _fishingController = new LazyDependency<FishingController>();

    protected OvergrownPond overgrownPond { get { return _overgrownPond.Force; } }
    protected FishingController fishingController { get { return _fishingController.Force; } }

    private void startSpeedupCountdown()
    {
        // InvokeRepeating calls refreshSpeedupCountdown by name, first at once and then every 1
        // second. The string must match the method name, or the timer silently calls nothing.
        InvokeRepeating("refreshSpeedupCountdown", 0, 1);
    }

    private void stopSpeedupCountdown()
    {
        // CancelInvoke with the same name stops the repeating refresh.
        CancelInvoke("refreshSpeedupCountdown");
    }

    private FishingSpeedupCountdownViewModel getSpeedupCountdownViewModel()
    {
        IResource speedupCost = Model.SpeedupCost;
        // The remaining time is rounded up before formatting; for example, 12.3 seconds is shown
        // as 13.
        var countdownViewModel = new FishingSpeedupCountdownViewModel(
            Math.Ceiling(Model.RestTime).toDateString(),
            speedupCost.Kind,
            speedupCost.AmountString);
        return countdownViewModel;
    }

    private void refreshSpeedupCountdown()
    {
        // The as cast yields null if Speedup is not a FishingSpeedupView.
        var pondSpeedupView = UIControllersBank.Speedup as FishingSpeedupView;
        pondSpeedupView.countdown.viewModel = getSpeedupCountdownViewModel();
    }

    protected override IObjectInteractor createDefaultInteractor()
    {
        return new PondInteractor(this);
    }

    protected override void Awake()
    {
        base.Awake();
        IoC.IoCContainer.RegisterInstance(this);

        overgrownPond.hide();
    }

    protected override void startProductionUITask()
    {
        base.startProductionUITask();
        fishingController.view.hide();
    }

    public class PondInteractor : CrafterInteractor<PondController>
    {
        private LazyDependency<FishingController> _fishingController = new LazyDependency<FishingController>();
        protected FishingController fishingController { get { return _fishingController.Force; } }

        public PondInteractor(PondController controller) : base(controller)
        {
        }

        public override void OnLostFocus()
        {
            base.OnLostFocus();
            // Stopping here ends the timer that was started when the pond was focused during
            // Craft.
            controller.stopSpeedupCountdown();
        }

        public override void OnFocused()
        {
            // Unlike the other interactors, this one does not call base.OnFocused.
            switch(controller.Model.State) {
                case BuildingState.Idle:
                    fishingController.displayFishingDialog();
                    break;

                case BuildingState.Craft:
                    var pondSpeedupView = controller.UIControllersBank.Speedup as FishingSpeedupView;
                    var fishingResources = new List<FishingCatchItemViewModel>();
                    // The catch list gets one item per product resource, each with its kind and
                    // amount text.
                    foreach(var resource in controller.Model.Product) {
                        fishingResources.Add(new FishingCatchItemViewModel(resource.Kind, resource.AmountString));
                    }
                    pondSpeedupView.viewModel = new FishingSpeedupViewModel(fishingResources, controller.getSpeedupCountdownViewModel());
                    controller.pushUI(pondSpeedupView);
                    controller.startSpeedupCountdown();
                    break;
            }
        }
    }
}
