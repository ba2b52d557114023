/*
 * Moves the view from one planet to the next. Entry hides the buttons, the signboard and both
 * planets' speech. It re-anchors the departing planet to fly off and the arriving one to come in,
 * and starts the plane accelerating. After delay, the run coroutine steps both planets' flight
 * instructions each frame and advances once both report done.
 */
using UnityEngine;
using System.Collections;
using Debug = UnityEngine.Debug;

public class IntroMovieFlyFromToFsmState : IntroMovieBaseFsmState {

    public IntroMoviePlanet from;
    public IntroMoviePlanet to;
    public float delay;

    private Coroutine accelerateCoroutine;

    public override void onEnter() {
        base.onEnter();

        hideAllButtons();
        hide(introMovieConfig.signboard);

        // from is null for the first appearance, when there is no planet to leave.
        if (from != null) {
            from.hideSpeechSign();
            from.hideBalloon();
            from.alignToCenter();
            from.prepareToFlyAway();
        }

        to.hideSpeechSign();
        to.hideBalloon();
        to.prepareToAppear();

        accelerateCoroutine = StartCoroutine(introMoviePlane.accelerate(
            introMovieConfig.planeAccelertion,
            introMovieConfig.flightSpeed
        ));

        run();
    }

    protected override IEnumerator runCoroutine() {
        yield return new WaitForSeconds(delay);

        var fromFlight = (from != null) ? from.fly() : null;
        var toFlight = to.fly();

        while (true) {
            yield return null;

			// CustomYieldInstruction.MoveNext returns keepWaiting, so each call moves a planet by
			// one frame's step. A finished planet stays clamped at x 0 and keeps reporting done
			// while the other catches up.
			var fromFlightFinished = (fromFlight == null) || (!fromFlight.MoveNext());
			var toFlightFinished = !toFlight.MoveNext();
            if (toFlightFinished && fromFlightFinished) {
                break;
            }
        }
        fsm.toNextState();
    }

    public static IntroMovieFlyFromToFsmState create(IntroMoviePlanet from, IntroMoviePlanet to, float delay) {
        var gameObject = new GameObject();

        var fsmState = gameObject.AddComponent<IntroMovieFlyFromToFsmState>();
        fsmState.from = from;
        fsmState.to = to;
        fsmState.delay = delay;
        
        var introMovieCanvas = IoC.IoCContainer.Resolve<IntroMovieCanvas>();
        gameObject.transform.SetParent(introMovieCanvas.transform, false);

        return fsmState;
    }

    /// <summary>
    /// These overloads fill the missing part with a null from or a zero delay.
    /// </summary>
    public static IntroMovieFlyFromToFsmState create(IntroMoviePlanet to, float delay = 0.0f) {
        return create(null, to, delay);
    }

    public static IntroMovieFlyFromToFsmState create(IntroMoviePlanet from, IntroMoviePlanet to) {
        return create(from, to, 0.0f);
    }

    public override void onExit() {
        base.onExit();

        if (accelerateCoroutine != null) {
            StopCoroutine(accelerateCoroutine);
            accelerateCoroutine = null;
        }
    }
}
