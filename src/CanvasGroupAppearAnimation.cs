/*
 * Fade-in preset: alpha goes from 0 to 1 over duration seconds.
 */
using UnityEngine;

public class CanvasGroupAppearAnimation : CanvasGroupAlphaAnimation
{
    public CanvasGroupAppearAnimation (CanvasGroup canvasGroup, float duration) : 
    base (canvasGroup, 0.0f, 1.0f, duration) {

    }
}
