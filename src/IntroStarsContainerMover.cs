/*
 * Scrolls the star field sideways in step with the plane's speed. Awake collects each child
 * Image's RectTransform, records its starting anchors and spreads the stars horizontally around
 * horOffsetCenterAnchor. Each frame with non-zero speed moves the container by speed scaled by its
 * width and speedFactor. Once the container has moved past a width, it is reset and the stars
 * shift by one anchor unit to wrap.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Utils;
using Lazy;
using Debug = UnityEngine.Debug;

public class IntroStarsContainerMover : MonoBehaviour {

	public RectTransform starsContainer;
	public float speedFactor;
    public float horOffsetBetweenStarsFactor;
    public float horOffsetCenterAnchor;

    protected LazyDependency<IntroMoviePlane> _introMoviePlane = new LazyDependency<IntroMoviePlane>();
    protected IntroMoviePlane introMoviePlane {
        get {
            return _introMoviePlane.Force;
        }
    }

    struct StarParams {
        public RectTransform star;
        public Vector2 startAnchorMin;
        public Vector2 startAnchorMax;

        public StarParams(RectTransform star, Vector2 startAnchorMin, Vector2 startAnchorMax) {
            this.star = star;
            this.startAnchorMin = startAnchorMin;
            this.startAnchorMax = startAnchorMax;
        }

    }

	private List<RectTransform> stars;
    private List<StarParams> starParamsList;

    void Awake() {
        stars = new List<RectTransform>(Array.ConvertAll(GetComponentsInChildren<UnityEngine.UI.Image>(), star => star.rectTransform));
        starParamsList = new List<StarParams>();
        foreach (var star in stars) {
            var starParams = new StarParams(star, star.anchorMin, star.anchorMax);
            starParamsList.Add(starParams);
        }
        applyHorizontalOffsetBetweenStars();

        IoC.IoCContainer.RegisterInstance(this);
    }

    public void applyHorizontalOffsetBetweenStars() {
        foreach(var starParams in starParamsList) {
            var startAnchorMin = starParams.startAnchorMin;
            var startAnchorMax = starParams.startAnchorMax;

            // Stars spread in proportion to their distance from the centre anchor: with centre
            // 0.5, factor 0.2 and start x 0.8, horOffset is -0.06, so x becomes 0.86. Reading the
            // stored start anchors keeps repeated calls from accumulating.
            var horOffset = (horOffsetCenterAnchor - startAnchorMin.x) * horOffsetBetweenStarsFactor;
            starParams.star.anchorMin = new Vector2(startAnchorMin.x - horOffset, startAnchorMin.y);
            starParams.star.anchorMax= new Vector2(startAnchorMax.x - horOffset, startAnchorMax.y);
        }
    }
	
	// Update is called once per frame
	void Update () {

		var speed = getSpeed();
		// A stopped plane freezes the stars, which is how the fly-around states hold the view
		// still.
		if (speed == 0) {
			return;
		}

		var screenRect = starsContainer.getScreenRect();
        var width = screenRect.width;
		
		var oldContainerPos = starsContainer.position;
		// When the container's left screen edge is more than a width to the right, it jumps back
		// to x at half its width. Stars with anchor x above 0 shift one container width left and
		// the rest one width right, so the field wraps.
		if (screenRect.xMin > width) {
			starsContainer.position = new Vector3(screenRect.width / 2, oldContainerPos.y, oldContainerPos.z);

			foreach (var star in stars) {
                var oldAnchorMin = star.anchorMin;
                var oldAnchorMax = star.anchorMax;

                var directionFactor = (oldAnchorMin.x > 0.0f) ? -1 : 1;

				star.anchorMin = new Vector2(oldAnchorMin.x + directionFactor, oldAnchorMin.y);
				star.anchorMax = new Vector2(oldAnchorMax.x + directionFactor, oldAnchorMax.y);
			}
		}
		else {
			// The step is speed * deltaTime * width * speedFactor along the container's local x,
			// so a faster plane scrolls the stars faster.
			starsContainer.Translate(speed * Time.deltaTime * (width * speedFactor), 0.0f, 0.0f);
		}
	}

	private float getSpeed() {
		return introMoviePlane.speed;
	}
}
