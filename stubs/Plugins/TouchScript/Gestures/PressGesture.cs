// Stand-in for TouchScript's PressGesture: recognized when a finger is put down.
using System;
using UnityEngine;

namespace TouchScript.Gestures
{
	public class PressGesture : Gesture
	{
		public event EventHandler<EventArgs> Pressed;

		/// <summary>
		/// A finger put down at the screen position; returns how many press gestures recognized it.
		/// </summary>
		public static int press(Vector2 screenPosition)
		{
			return recognize(touch<PressGesture>(screenPosition), gesture => gesture.Pressed);
		}
	}
}
