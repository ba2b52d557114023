/*
 * Fade-out preset: alpha goes from 1 to 0 over duration seconds.
 */
using UnityEngine;

public class CanvasGroupDisappearAnimation : CanvasGroupAlphaAnimation
{
    public CanvasGroupDisappearAnimation (CanvasGroup canvasGroup, float duration) : base (canvasGroup, 1.0f, 0.0f, duration)
    {  
    }
}
