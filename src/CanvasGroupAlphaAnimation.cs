/*
 * Fades a CanvasGroup's alpha linearly from sourceAlpha to targetAlpha over duration seconds when
 * yielded from a coroutine, which polls keepWaiting each frame.
 */
using UnityEngine;

public class CanvasGroupAlphaAnimation : CustomYieldInstruction
{
    private CanvasGroup canvasGroup;
    private float sourceAlpha;
    private float targetAlpha;
    private float duration;
    private float? startTime = null;

    public CanvasGroupAlphaAnimation (CanvasGroup canvasGroup, float sourceAlpha, float targetAlpha, float duration)
    {
        this.canvasGroup = canvasGroup;
        this.sourceAlpha = sourceAlpha;
        this.targetAlpha = targetAlpha;
        this.duration = duration;
    }

    public override bool keepWaiting {
        get {
            // Timing starts on the first poll, not at construction. startTime is never cleared, so
            // each instance performs one fade.
            if (!startTime.HasValue) {
                startTime = Time.time;
                canvasGroup.alpha = sourceAlpha;
            }

            // E.g. a duration of 0.5 with 0.25 s elapsed gives factor 0.5, so a 0-to-1 fade sits
            // at alpha 0.5.
            float currentTimeFactor = Mathf.Clamp01 ((Time.time - startTime.Value) / duration);
            canvasGroup.alpha = Mathf.Lerp (sourceAlpha, targetAlpha, currentTimeFactor);

            return currentTimeFactor < 1.0f;
        }
    }
}
