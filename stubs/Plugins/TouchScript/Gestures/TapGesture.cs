// Stand-in for TouchScript's TapGesture: recognized when a finger is put down and lifted.
using System;
using UnityEngine;

namespace TouchScript.Gestures
{
	public class TapGesture : Gesture
	{
		public event EventHandler<EventArgs> Tapped;

		/// <summary>
		/// A tap at the screen position; returns how many tap gestures recognized it.
		/// </summary>
		public static int tap(Vector2 screenPosition)
		{
			return recognize(touch<TapGesture>(screenPosition), gesture => gesture.Tapped);
		}
	}
}
