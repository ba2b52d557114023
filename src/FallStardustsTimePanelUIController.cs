/*
 * Shows a countdown panel for the wait until the next stardust fall. The panel registers itself in
 * the IoC container and hides itself in Awake. display() starts a once-per-second clockTick that
 * reads the remaining wait from FallStardustsController and writes it as mm:ss. hide() cancels
 * that tick and deactivates the object.
 */
using System;
using Controllers;
using UnityEngine;
using UnityEngine.UI;
using Utils;
using IoC;
using Lazy;

public class FallStardustsTimePanelUIController : DependentBehaviour {
    public Text ClockLabel;
    [UnityDI.Dependency]
    public FallStardustsController FallStardustsController { private get; set; }

    public int Limit { private get; set; }

    protected override void Awake () {
        base.Awake();
        IoCContainer.RegisterInstance<FallStardustsTimePanelUIController>(this);
        hide();
    }

    void clockTick () {
        // Rounding up keeps the label from reaching zero early: 59.2 seconds becomes 60, which
        // shows as 01:00 rather than 00:59.
        TimeSpan time = TimeSpan.FromSeconds(Math.Ceiling(FallStardustsController.getWaitTillNextStardustFall()));
        // A negative remaining wait gives negative TimeSpan parts, and clamping each part to zero
        // turns them into 00:00.
        ClockLabel.text = string.Format("{0:00}:{1:00}", Mathf.Max(time.Minutes, 0), Mathf.Max(time.Seconds, 0));
    }

    public void display () {
        buildUp.force();
        gameObject.SetActive(true);
        float time = (float)FallStardustsController.getWaitTillNextStardustFall();
        // The first tick runs right away, so the label is filled as soon as the panel appears.
        this.InvokeRepeatingUnique("clockTick", 0, 1);
    }

    public void hide () {
        CancelInvoke("clockTick");
        // Any pending delayed hide is also cancelled, so a hide scheduled earlier cannot fire
        // after a later display.
        CancelInvoke("hide");
        gameObject.SetActive(false);
    }

    protected override Color DefaultLogColor {
        get { return Color.yellow; }
    }
}
