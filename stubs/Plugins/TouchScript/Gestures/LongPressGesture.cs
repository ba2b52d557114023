// Stand-in for TouchScript's LongPressGesture: recognized when a finger is held down.
using System;
using UnityEngine;

namespace TouchScript.Gestures
{
	public class LongPressGesture : Gesture
	{
		public event EventHandler<EventArgs> LongPressed;

		/// <summary>
		/// A finger held at the screen position; returns how many long press gestures recognized it.
		/// </summary>
		public static int longPress(Vector2 screenPosition)
		{
			return recognize(touch<LongPressGesture>(screenPosition), gesture => gesture.LongPressed);
		}
	}
}
