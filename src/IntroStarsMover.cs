/*
 * Scrolls the child star images sideways at a speed read from the lazily resolved IntroMoviePlane.
 * Awake collects the stars once, sorts them by left anchor and registers this instance with the
 * IoC container. Update then shifts every star's anchors each frame, and a star that passes the
 * rightmost starting position jumps back by the span between the first and last starting
 * positions.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Lazy;

public class IntroStarsMover : MonoBehaviour {
	protected IntroMoviePlane introMoviePlane {
		get {
			return _introMoviePlane.Force;
		}
	}
	readonly LazyDependency<IntroMoviePlane> _introMoviePlane = new LazyDependency<IntroMoviePlane>();

	List<RectTransform> stars;
	float minStarPos;
	float maxStarPos;


	void Awake() {
		stars = new List<RectTransform>(
			Array.ConvertAll(GetComponentsInChildren<Image>(), star => star.rectTransform)
		);
		// Sorting makes the first and last entries the smallest and largest starting x, which
		// bound the wrap span.
		stars.Sort((starA, starB) => Comparer<float>.Default.Compare(starA.anchorMin.x, starB.anchorMin.x));
		minStarPos = stars[0].anchorMin.x;
		maxStarPos = stars[stars.Count - 1].anchorMin.x;

		IoC.IoCContainer.RegisterInstance<IntroStarsMover>(this);
	}


	void Update() {
		float speed = getSpeed();
		if (speed == 0) {
			return;
		}
		foreach (var star in stars) {
			Vector2 min = star.anchorMin;
			Vector2 max = star.anchorMax;
			if (star.anchorMin.x > maxStarPos) {
				// Both anchors move by the same span, so the width is kept; e.g. positions 0.1 to
				// 0.9 give span 0.8, so x 0.95 becomes 0.15, and that star does not advance this
				// frame.
				star.anchorMin = new Vector2(min.x - (maxStarPos - minStarPos), min.y);
				star.anchorMax = new Vector2(max.x - (maxStarPos - minStarPos), max.y);
			} else {
				star.anchorMin = new Vector2(min.x + speed * Time.deltaTime, min.y);
				star.anchorMax = new Vector2(max.x + speed * Time.deltaTime, max.y);
			}
		}
	}


	float getSpeed() {
		return introMoviePlane.speed;
	}
}
