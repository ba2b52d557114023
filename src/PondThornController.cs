/*
 * A garbage object made of four thorn parts. The stage, from 0 to 8, is the remaining resource's
 * share of the total. refreshView sets each part to untouched, first hit or last-but-one hit using
 * that part's thresholds. chop unbinds the object from its world position once no resource
 * remains.
 */
using UnityEngine;
using Models;
using Controllers;
using Lazy;
using Events;

public class PondThornController : GarbageController, IPondController
{
    public GarbageTreeViewController viewControllerA;
    public GarbageTreeViewController viewControllerB;
    public GarbageTreeViewController viewControllerC;
    public GarbageTreeViewController viewControllerD;

    protected override void Awake()
    {
        base.Awake();
    }

    protected override IObjectInteractor createDefaultInteractor()
    {
        return new PondThornInteractor(this);
    }

    private void refreshViewController(GarbageTreeViewController viewController, int stage, int firstHitStage, int untouchedStage)
    {
        if(stage < firstHitStage) {
            viewController.lastButOneHit();
        } else if(stage < untouchedStage) {
            viewController.firstHit();
        } else {
            viewController.untouched();
        }
    }

    public class PondThornInteractor : GarbageInreractor<PondThornController>
    {
        public PondThornInteractor(PondThornController controller) : base(controller)
        {
        }

        protected override void OnTappedViewTask()
        {
            controller.AnimationController.tapped();
        }
    }

    public IObjectAnimationController AnimationController
    {
        // The animation controller is looked up among the children on every read.
        get { return GetComponentInChildren<IObjectAnimationController>(); }
    }

    public int getStage()
    {
        // Example: 5 remaining of 8 total gives floor(5 / 8 × 8) = 5, and full resource gives 8.
        // The float cast keeps the division from truncating.
        return Mathf.FloorToInt((float) Model.RestResource / Model.TotalResource * 8);
    }

    protected override void refreshView()
    {
        int stage = getStage();

        // Trace for stage 5: A, B and C are at or past their first threshold and below their
        // second, so each gets firstHit. D gets untouched, because 5 is not below 5.
        refreshViewController(viewControllerA, stage, 4, 8);
        refreshViewController(viewControllerB, stage, 3, 7);
        refreshViewController(viewControllerC, stage, 2, 6);
        refreshViewController(viewControllerD, stage, 1, 5);
    }

    public override void chop()
    {
        base.chop();

        if(Model.RestResource == 0) {
            worldController.unbindObjectFromPosition(this);
        }
    }
}
