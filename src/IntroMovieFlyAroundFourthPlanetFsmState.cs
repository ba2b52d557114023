/*
 * Fly-around for the last planet: it advances after exactly two full plane turnovers without
 * waiting for a button, and it hides the planet's speech sign and balloon on exit.
 */
using UnityEngine;
using System.Collections;

public class IntroMovieFlyAroundFourthPlanetFsmState : IntroMovieFlyAroundFsmState {

    protected override IEnumerator runCoroutine() {
        for (var counter = 0; counter < 2; counter++) {
            yield return new WaitForFullZTurnover(introMovieConfig.planePivot, introMovieConfig.planeTurnoverDuration);
        }
        fsm.toNextState();
    }

    public override void onExit() {
        base.onExit();

        planet.hideSpeechSign();
        planet.hideBalloon();
    }
}
