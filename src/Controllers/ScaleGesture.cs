/*
 * A ScreenTransformGesture subclass that adds nothing but a distinct type.
 */
using TouchScript.Gestures;
using TouchScript.Layers;
using UnityEngine;

namespace Controllers {
	public class ScaleGesture : ScreenTransformGesture {
	}
}
