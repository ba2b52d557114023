using UnityEngine;

public class IntroMovieInitialFsmState : IntroMovieFixedDurationState {

    public override void onEnter() {
        base.onEnter();

        hideAllButtons();
        stop(introMovieConfig.signboard);

        introMoviePlane.speed = introMovieConfig.initialSpeed;

        // The signboard is thrown throwSignboardDelay seconds after the intro starts.
        Invoke("moveToNextState", introMovieConfig.throwSignboardDelay);
    }

    private void moveToNextState() {
        fsm.toNextState();
    }

    /// <summary>
    /// The name is OnExit with a capital O, so this is not the onExit override the other states
    /// use.
    /// </summary>
    private void OnExit() {
        CancelInvoke("moveToNextState");
    }
}
