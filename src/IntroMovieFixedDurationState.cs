/*
 * Adds a settable duration that only derived intro states can read.
 */
using UnityEngine;

public abstract class IntroMovieFixedDurationState : IntroMovieBaseFsmState {

    public float duration { protected get; set; }

}
