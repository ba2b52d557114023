/*
 * Tutorial version of the purchase arrangement context, which reports each stage to callbacks set
 * by the tutorial. Once missPressHandler sets missedPress, pan start, panning and pan completion
 * are blocked until the next press clears the flag, while onPanned still fires on every pan step
 * with the flag's value. ArrangementBegan, ArrangementComplete, ArrangementAccepted and
 * ArrangementRefused are called directly, so each must be set before its stage is reached.
 */
using System;
using Shop;
using UnityEngine;

namespace Controllers
{
    public class TutorialObjectPurchaseArrangementGestureContext : ObjectPurchaseArrangementGestureContext
    {
        public Action ArrangementComplete { private get; set; }
        public Action ArrangementAccepted { private get; set; }
        public Action ArrangementRefused { private get; set; }

        public bool missedPress = false;

        public delegate void PannedHandler(bool missedPress);

        public event PannedHandler onPanned;

        public Action ArrangementBegan;

        protected override void registerInstance()
        {
            IoC.IoCContainer.RegisterInstance(this);
        }

        public override void OnPushed()
        {
            base.OnPushed();

            ArrangementBegan();
        }

        protected override void pressedHandler(object sender, EventArgs e)
        {
            // Cleared first, so each press starts unmissed unless missPressHandler sets the flag
            // again.
            missedPress = false;
            base.pressedHandler(sender, e);
        }

        protected override void missPressHandler()
        {
            missedPress = true;
        }

        protected override void panStartedHandler(object sender, EventArgs e)
        {
            if (!missedPress)
                base.panStartedHandler(sender, e);
        }

        protected override void pannedHandler(object sender, EventArgs e)
        {
            if (!missedPress)
                base.pannedHandler(sender, e);
            if (onPanned != null)
                onPanned(missedPress);
        }

        protected override void panCompletedHandler(object sender, EventArgs e)
        {
            if (!missedPress)
            {
                base.panCompletedHandler(sender, e);
                // Reported only after a pan that was not missed has completed.
                ArrangementComplete();
            }
        }


        public override void arrangementAccepted()
        {
            base.arrangementAccepted();

            ArrangementAccepted();
        }

        public override void arrangementRefused()
        {
            base.arrangementRefused();

            ArrangementRefused();
        }

        public override bool isStackableWithContext(GesturesContext deepenByContext)
        {
            // Always true, whatever context deepens it.
            return true;
        }

        protected override void startLateOnPopped(GesturesContext popByContext)
        {
            // Calls internalOnPopped directly in place of the base's late pop handling.
            internalOnPopped(popByContext);
        }
    }
}
