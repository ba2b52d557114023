// Stand-in for TouchScript's FlickGesture: recognized when a finger moves quickly and is lifted.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace TouchScript.Gestures
{
	public class FlickGesture : Gesture
	{
		public event EventHandler<EventArgs> Flicked;

		public Vector2 ScreenFlickVector { get; private set; }

		public float ScreenFlickTime { get; private set; }

		/// <summary>
		/// A finger moved from one screen position to another in the given seconds and lifted; returns how many flick
		/// gestures recognized it.
		/// </summary>
		public static int flick(Vector2 from, Vector2 to, float seconds)
		{
			List<FlickGesture> gestures = touch<FlickGesture>(from);
			foreach (var gesture in gestures)
			{
				gesture.moveTouches(to);
				gesture.ScreenFlickVector = to - from;
				gesture.ScreenFlickTime = seconds;
			}
			return recognize(gestures, gesture => gesture.Flicked);
		}
	}
}
