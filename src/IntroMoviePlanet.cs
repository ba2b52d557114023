/*
 * Drives one planet's canvas position, speech sign and looping speech balloon. Fly states
 * re-anchor it with prepareToFlyAway or prepareToAppear, then step fly()'s WaitTillFlightIsOver,
 * which moves it right at the plane's screen-scaled speed until its anchored x reaches 0.
 * Fly-around states centre it and start the balloon loop, which cycles through speechKeys until
 * hideBalloon stops it.
 */
using System.Collections;
using UnityEngine;
using Lazy;

public class IntroMoviePlanet : MonoBehaviour {

    private class PositionBackup {
        public PositionBackup(RectTransform rectTransform) {
        }
    }

    public class WaitTillFlightIsOver : CustomYieldInstruction {
        
        private IntroMoviePlanet planet;

        public WaitTillFlightIsOver(IntroMoviePlanet planet) {
            this.planet = planet;
        }

        /// <summary>
        /// Each poll moves the planet right by Screen.width * plane speed * deltaTime, clamped so x
        /// never passes 0, and waiting ends exactly at 0: from x -300 with a step of 120, x goes
        /// -180, -60, then 0.
        /// </summary>
        public override bool keepWaiting {
            get {
                var prevAnchoredPos = planet.rectTransform.anchoredPosition;
                var speed = Screen.width * planet.introMoviePlane.speed;
                var newAnchoredPos = new Vector2(Mathf.Clamp(prevAnchoredPos.x + speed * Time.deltaTime, float.NegativeInfinity, 0), prevAnchoredPos.y);
                planet.rectTransform.anchoredPosition = newAnchoredPos;

                return newAnchoredPos.x != 0.0f;
            }
        }
    }

    protected Lazy.LazyDependency<IntroMovieConfig> _introMovieConfig = new Lazy.LazyDependency<IntroMovieConfig>();
    protected IntroMovieConfig introMovieConfig {
        get {
            return _introMovieConfig.Force;
        }
    }

    protected Lazy.LazyDependency<IntroMoviePlane> _introMoviePlane = new Lazy.LazyDependency<IntroMoviePlane>();
    protected IntroMoviePlane introMoviePlane {
        get {
            return _introMoviePlane.Force;
        }
    }

    protected Lazy.LazyDependency<IntroMovieCanvas> _introMovieCanvas = new Lazy.LazyDependency<IntroMovieCanvas>();
    protected IntroMovieCanvas introMovieCanvas {
        get {
            return _introMovieCanvas.Force;
        }
    }

    public Transform speechSign;
    public IntroMovieSpeechBalloon speechBalloon;
    public string[] speechKeys;
    private Coroutine displayBalloonCoroutine;
    private int currentSpeechKey = 0;

    public RectTransform rectTransform {
        get {
            return transform as RectTransform;
        }
    }

    private IEnumerator internalDisplayBalloon() {
        while(true) {
            // Post-increment, then modulo: with three keys the texts go 0, 1, 2, 0, so speechKeys
            // must not be empty.
            speechBalloon.setText(speechKeys[currentSpeechKey++]);
            currentSpeechKey = currentSpeechKey % speechKeys.Length;

            yield return speechBalloon.appear(introMovieConfig.speechBalloonAppearDuration);
            yield return new WaitForSeconds(introMovieConfig.speechBalloonLifetime);
            yield return speechBalloon.disappear(introMovieConfig.speechBalloonAppearDuration);
        }
    }

    public void displayBalloon() {
        // Hiding first stops any running loop and balloon animation, so repeated calls leave only
        // one loop running.
        hideBalloon();
        displayBalloonCoroutine = StartCoroutine(internalDisplayBalloon());
    }

    public void hideBalloon() {
        // The balloon's own coroutines stop before the instant disappear, so an appear still in
        // progress cannot undo it.
        speechBalloon.StopAllCoroutines();
        speechBalloon.disappear();
        if (displayBalloonCoroutine != null) {
            StopCoroutine(displayBalloonCoroutine);
            displayBalloonCoroutine = null;
        }
    }

    public void alignToCenter() {
        rectTransform.anchorMin = rectTransform.anchorMax = Vector2.one / 2;
        rectTransform.localPosition = Vector2.zero;
    }

    public void prepareToAppear() {
        var oldPosition = transform.position;
        // Changing anchors alone would move the planet, so its world position is saved and
        // restored and only the anchor reference moves to the parent's centre.
        rectTransform.anchorMin = rectTransform.anchorMax = Vector2.one / 2;
        transform.position = oldPosition;
    }

    public void prepareToFlyAway() {
        // The pivot change shifts the rect, so the offsets are restored. The anchors then move to
        // right-middle with world position kept, so anchored x becomes the distance that
        // WaitTillFlightIsOver drives to 0.
        var oldOffsetMin = rectTransform.offsetMin;
        var oldOffsetMax = rectTransform.offsetMax;
        rectTransform.pivot = new Vector2(0.0f, 0.5f);
        rectTransform.offsetMin = oldOffsetMin;
        rectTransform.offsetMax = oldOffsetMax;

        var oldPosition = transform.position;
        rectTransform.anchorMin = rectTransform.anchorMax = new Vector2(1.0f, 0.5f);
        rectTransform.position = oldPosition;
    }

    public CustomYieldInstruction fly() {
        return new WaitTillFlightIsOver(this);
    }

    public void displaySpeechSign() {
        speechSign.gameObject.SetActive(true);
    }

    public void hideSpeechSign() {
        speechSign.gameObject.SetActive(false);
    }

    private void bringToFront(Component component) {
        var componentTransform = component.transform;
        componentTransform.SetParent(introMovieCanvas.transform);
        // Reparenting to the canvas and asking for a too-large sibling index places the element
        // last, so it draws above the planets.
        componentTransform.SetSiblingIndex(int.MaxValue);
    }

    public void bringSpeechOnTop() {
        bringToFront(speechSign);
        bringToFront(speechBalloon);
    }
}
