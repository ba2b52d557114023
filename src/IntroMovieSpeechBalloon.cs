/*
 * Shows speech text in a balloon and fades it through its CanvasGroup; the returned coroutines let
 * callers yield until a fade ends, and the parameterless overloads fade instantly.
 */
using UnityEngine;
using UnityEngine.UI;

public class IntroMovieSpeechBalloon : MonoBehaviour {

    public Text speech;
    public CanvasGroup canvasGroup;

    public void setText(string text) {
        speech.text = text;
    }

    public Coroutine appear(float duration) {
        return StartCoroutine(new CanvasGroupAppearAnimation(canvasGroup, duration));
    }

    public void appear() {
        appear(0);
    }

    public Coroutine disappear(float duration) {
        return StartCoroutine(new CanvasGroupDisappearAnimation(canvasGroup, duration));
    }

    public void disappear() {
        disappear(0);
    }

}
