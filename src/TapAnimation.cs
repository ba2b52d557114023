/*
 * Pulses a transform: its scale goes from its value at construction to magFactor times that and
 * back, e.g. 1 to 1.2 to 1.
 */
using UnityEngine;

public class TapAnimation : AnimationsChain {

    public TapAnimation (Transform transform, float magFactor, float speed) : 
    base (
        new ScaleAnimation (transform, transform.localScale, transform.localScale * magFactor, speed),
        new ScaleAnimation (transform, transform.localScale * magFactor, transform.localScale , speed)
    ) {
    }
}
