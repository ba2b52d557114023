/*
 * Resumes the signboard after jumpToEventTime and waits for its Spine animation to end. It then
 * plays the fly button's disappear animation and advances the FSM, while the plane holds
 * initialSpeed throughout.
 */
using UnityEngine;
using System.Collections;
using Spine.Unity;

public class IntroMovieHideSignboardFsmState : IntroMovieBaseFsmState {

	public override void onEnter() {
        base.onEnter();

		hideAllButtons();
        display(introMovieConfig.flyButton);

		jumpToEventTime(introMovieConfig.signboard, true);

        introMoviePlane.speed = introMovieConfig.initialSpeed;

		run();
    }
    
    protected override IEnumerator runCoroutine() {
		play(introMovieConfig.signboard);
        yield return new WaitForSpineAnimationEnd(introMovieConfig.signboard);
        yield return new DisappearAnimation(introMovieConfig.flyButton, introMovieConfig.buttonMagFactor, introMovieConfig.buttonAppearSpeed);
        fsm.toNextState();
    }
}
