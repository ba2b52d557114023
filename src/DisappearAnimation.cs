/*
 * Pops a transform out: its scale runs from its value at construction to magFactor times that,
 * then to zero, e.g. 1 to 1.2 to 0.
 */
using UnityEngine;

public class DisappearAnimation : AnimationsChain
{
    public DisappearAnimation(Transform transform, float magFactor, float speed) :
    base(
        new ScaleAnimation(transform, transform.localScale, transform.localScale * magFactor, speed),
        new ScaleAnimation(transform, transform.localScale * magFactor, Vector3.zero, speed)
    )
    {
    }
}
