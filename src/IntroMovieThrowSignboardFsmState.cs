/*
 * Throws the signboard: restarts its Spine animation at time 0, waits for a Spine animation event,
 * then stops it, shows and animates in the fly button, and schedules the arrow hint after
 * buttonHintDelay. It never advances the FSM itself, and onExit cancels a pending hint.
 */
using UnityEngine;
using System.Collections;
using Spine.Unity;

public class IntroMovieThrowSignboardFsmState : IntroMovieBaseFsmState {

    public override void onEnter() {
        base.onEnter();
        
        hideAllButtons();
        introMoviePlane.speed = introMovieConfig.initialSpeed;

        var signboard = introMovieConfig.signboard;
        setTime(signboard, 0);
        play(signboard);

		run();
    }

    protected override IEnumerator runCoroutine() {
        yield return new WaitForSpineAnimationEvent(introMovieConfig.signboard);
        stop(introMovieConfig.signboard);
        display(introMovieConfig.flyButton);
        yield return new AppearAnimation(introMovieConfig.flyButton, introMovieConfig.buttonMagFactor, introMovieConfig.buttonAppearSpeed);
        Invoke("displayHint", introMovieConfig.buttonHintDelay);
    }

    private void displayHint() {
        display(introMovieConfig.arrow);
    }

    public override void onExit() {
        base.onExit();

        CancelInvoke("displayHint");
    }
}
