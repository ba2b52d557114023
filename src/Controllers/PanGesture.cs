/*
 * A ScreenTransformGesture subtype that adds no members; it differs only by type.
 */
using UnityEngine;
using TouchScript.Gestures;

namespace Controllers
{
    public class PanGesture : ScreenTransformGesture
    {
    }
}
