/*
 * Tells whether a gesture is of the PanGesture type or a subtype of it.
 */
using Controllers;
using TouchScript.Gestures;

namespace Utils
{
	public static class GestureExtension
	{
		public static bool IsPanGesture(this Gesture gesture)
		{
			return gesture is PanGesture;
		}
	}
}
