/*
 * Keeps the plane circling a centred planet until proceedToNextPlanet is set. Entry hides the
 * other buttons and the signboard, sets plane speed to 0, shows the planet's speech, animates in
 * this state's button and schedules the arrow hint. The run coroutine polls the flag inside each
 * full turnover and starts the button's disappear animation once. It advances only after the
 * turnover in progress ends.
 */
using UnityEngine;
using System.Collections;

public class IntroMovieFlyAroundFsmState : IntroMovieBaseFsmState {

    /// <summary>
    /// Nothing in this class sets it to true; onEnter clears it, so a revisited state waits again.
    /// </summary>
    public bool proceedToNextPlanet = false;
    public IntroMoviePlanet planet;
    public Transform button;

    protected Coroutine buttonDisappearAnimationCor = null;

    public override void onEnter() {
        base.onEnter();

        hideAllButtons();
        hide(introMovieConfig.signboard);
        // A zero speed makes IntroStarsContainerMover skip its scrolling while the plane circles.
        introMoviePlane.speed = 0;

        planet.alignToCenter();
        planet.displaySpeechSign();
        planet.displayBalloon();
        planet.bringSpeechOnTop();

        proceedToNextPlanet = false;
        // The fourth-planet variant passes no button, so it gets neither the appear animation nor
        // the hint.
        if (button != null) {
            display(button);
            StartCoroutine(new AppearAnimation(button, introMovieConfig.buttonMagFactor, introMovieConfig.buttonAppearSpeed));

            Invoke("displayHint", introMovieConfig.buttonHintDelay);
        }

        run();
    }

    private void displayHint() {
        display(introMovieConfig.arrow);
    }

    public override void onExit() {
        base.onExit();

        CancelInvoke("displayHint");
        if (buttonDisappearAnimationCor != null) {
            StopCoroutine(buttonDisappearAnimationCor);
            buttonDisappearAnimationCor = null;
        }
    }

    protected override IEnumerator runCoroutine() {
        while (!proceedToNextPlanet) {
            var wait = new WaitForFullZTurnover(introMovieConfig.planePivot, introMovieConfig.planeTurnoverDuration);
			// The flag is checked every frame, but the outer loop re-tests it only after a whole
			// turnover, so the plane finishes its circle before leaving; the null check makes the
			// disappear animation start just once.
			while (wait.keepWaiting) {
	            if (proceedToNextPlanet && (buttonDisappearAnimationCor == null)) {
                    buttonDisappearAnimationCor = StartCoroutine(new DisappearAnimation(button, introMovieConfig.buttonMagFactor, introMovieConfig.buttonAppearSpeed));
					CancelInvoke("displayHint");
					hide(introMovieConfig.arrow);
	            }
				yield return null;
			}
		}

		planet.hideBalloon();
		hide(introMovieConfig.arrow);
        fsm.toNextState();
    }

    /// <summary>
    /// Generic so subclasses share one setup: a new GameObject under the intro canvas, with planet
    /// and button assigned right after AddComponent.
    /// </summary>
    public static T create<T>(IntroMoviePlanet planet, Transform button = null) where T : IntroMovieFlyAroundFsmState {
        var gameObject = new GameObject();

        var fsmState = gameObject.AddComponent<T>();
        fsmState.planet = planet;
        fsmState.button = button;
        
        var introMovieCanvas = IoC.IoCContainer.Resolve<IntroMovieCanvas>();
        gameObject.transform.SetParent(introMovieCanvas.transform, false);

        return fsmState;
    }

    public static IntroMovieFlyAroundFsmState create(IntroMoviePlanet planet, Transform button = null) {
        return create<IntroMovieFlyAroundFsmState>(planet, button);
    }

}
