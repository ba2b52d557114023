/*
 * Opening state: hides the buttons, stops the signboard, sets initialSpeed and advances after
 * throwSignboardDelay via Invoke, which onExit cancels if the state leaves first.
 */
using UnityEngine;

public class IntroMovieInitialFsmState : IntroMovieFixedDurationState {

    public override void onEnter() {
        base.onEnter();

        hideAllButtons();
        stop(introMovieConfig.signboard);

        introMoviePlane.speed = introMovieConfig.initialSpeed;

        Invoke("moveToNextState", introMovieConfig.throwSignboardDelay);
    }

    private void moveToNextState() {
        fsm.toNextState();
    }

    public override void onExit() {
        base.onExit();
        CancelInvoke("moveToNextState");
    }
}
