// Stand-in for TouchScript's ReleaseGesture: recognized when the last finger is lifted.
using System;
using UnityEngine;

namespace TouchScript.Gestures
{
	public class ReleaseGesture : Gesture
	{
		public event EventHandler<EventArgs> Released;

		/// <summary>
		/// A finger lifted at the screen position; returns how many release gestures recognized it.
		/// </summary>
		public static int release(Vector2 screenPosition)
		{
			return recognize(touch<ReleaseGesture>(screenPosition), gesture => gesture.Released);
		}
	}
}
