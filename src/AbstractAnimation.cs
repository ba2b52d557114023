/*
 * Base for frame-stepped animations. Subclasses implement the IEnumerator members so a coroutine
 * or an AnimationsChain can step them, and they call fireOnCompleteEvent when they finish.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public abstract class AbstractAnimation : IEnumerator, IAnimation
{
    public event AnimationOnCompleteDelegate onComplete;

    #region IEnumerator implementation

    public abstract bool MoveNext ();

    public abstract void Reset ();

    public abstract object Current {
        get;
    }

    #endregion

    #region IAnimation implementation
    protected void fireOnCompleteEvent ()
    {
        // Skips the call when nothing is subscribed, so a null delegate is never invoked.
        if (onComplete != null) {
            onComplete ();
        }
    }

    #endregion
}
