/*
 * Flies the plane off screen to end the intro. Entry disables both star movers and starts an
 * Accelerator coroutine toward flightSpeed. The run coroutine then shifts the plane's
 * RectTransform left each frame by a screen-width-scaled speed. Once the plane's right edge passes
 * world x 0, it calls onExit, which stops the acceleration, and fires the IntroMovie Finished
 * event.
 */
using UnityEngine;
using System;
using System.Collections;

public class IntroMovieFinalFsmState : IntroMovieBaseFsmState {

    protected Lazy.LazyDependency<IntroStarsMover> _introStarsMover = new Lazy.LazyDependency<IntroStarsMover>();
    protected IntroStarsMover introStarsMover {
        get {
            return _introStarsMover.Force;
        }
    }

    protected Lazy.LazyDependency<IntroStarsContainerMover> _introStarsContainerMover = new Lazy.LazyDependency<IntroStarsContainerMover>();
    protected IntroStarsContainerMover introStarsContainerMover {
        get {
            return _introStarsContainerMover.Force;
        }
    }

    protected Lazy.LazyDependency<IntroMoviePlane> _introMoviePlane = new Lazy.LazyDependency<IntroMoviePlane>();
    protected IntroMoviePlane introMoviePlane {
        get {
            return _introMoviePlane.Force;
        }
    }

    private Coroutine accelerateCoroutine;

    public override void onEnter() {
        base.onEnter();

        introStarsMover.enabled = false;
        introStarsContainerMover.enabled = false;

        accelerateCoroutine = StartCoroutine(introMoviePlane.accelerate(
            introMovieConfig.planeAccelertion,
            introMovieConfig.flightSpeed
        ));

        run();
    }

    public override void onExit() {
        base.onExit();

        StopCoroutine (accelerateCoroutine);
    }

    protected override IEnumerator runCoroutine() {
        var rectTransform = introMoviePlane.transform as RectTransform;
        rectTransform.anchorMin = rectTransform.anchorMax = new Vector2(0.0f, 0.5f);
        var cornersVec = new Vector3[4];

        while (true) {
            // Speed is a fraction of screen width per second: speed 0.5 on a 1000-pixel-wide
            // screen with deltaTime 0.02 moves the plane 10 units left this frame.
            var speed = Screen.width * introMoviePlane.speed;
            var prevAnchoredPos = rectTransform.anchoredPosition;
            var newAnchoredPos = new Vector2(prevAnchoredPos.x - speed * Time.deltaTime, prevAnchoredPos.y);
            rectTransform.anchoredPosition = newAnchoredPos;

            rectTransform.GetWorldCorners(cornersVec);
            // GetWorldCorners fills bottom-left, top-left, top-right, bottom-right, so index 3 is
            // the bottom-right corner, and its x marks the plane's right edge.
            var topRightBorder = cornersVec[3];
            if (topRightBorder.x >= 0) {
                yield return null;
            }
            else {
                onExit();
                Events.GameEvents.IntroMovie[Events.IntroMovieEventType.Finished].fire();

                break;
            }
        }
    }
}
