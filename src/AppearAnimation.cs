/*
 * Pops a transform in: its scale runs from zero to magFactor times its scale at construction, then
 * back, e.g. 0 to 1.2 to 1.
 */
using UnityEngine;

public class AppearAnimation : AnimationsChain
{
    public AppearAnimation(Transform transform, float magFactor, float speed) :
    base(
        new ScaleAnimation(transform, Vector3.zero, transform.localScale * magFactor, speed),
        new ScaleAnimation(transform, transform.localScale * magFactor, transform.localScale, speed)
    )
    {
    }
}
