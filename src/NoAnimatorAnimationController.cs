/*
 * Plays tap feedback without an Animator by running coroutines on a transform chosen by the
 * subclass. Only one animation runs at a time, and isPlaying is true exactly while the field
 * holding it is set.
 */
using System.Collections;
using UnityEngine;

public abstract class NoAnimatorAnimationController : Controllers.LoggableBehaviour, Controllers.IObjectAnimationController
{
    protected Coroutine animationCoroutine;

    protected abstract Transform getTransformToAnimateOnTap();

    public float tapAnimationMagFactor = 1.4f;
    public float tapAnimationSpeed = 10;

    /// <summary>
    /// Clears the field only after the inner animation completes, which ends isPlaying and lets the
    /// next animation start.
    /// </summary>
    IEnumerator runAnimationCoroutine(IEnumerator animation)
    {
        yield return StartCoroutine(animation);
        animationCoroutine = null;
    }

    protected void runAnimation(IEnumerator animation)
    {
        // A request made while another animation is running is dropped, not queued.
        if (animationCoroutine != null) return;
        animationCoroutine = StartCoroutine(runAnimationCoroutine(animation));
    }

    public virtual void tapped(float? tapAnimationMagnitude = null, float? tapAnimationSpeed = null)
    {
        // Missing arguments fall back to the inspector fields; for example, tapped() uses
        // magnitude 1.4 and speed 10 by default.
        runAnimation(new TapAnimation(getTransformToAnimateOnTap(), tapAnimationMagnitude ?? tapAnimationMagFactor, tapAnimationSpeed ?? this.tapAnimationSpeed));
    }

    public bool isPlaying
    {
        get { 
            return animationCoroutine != null;
        }
    }
}
