/*
 * Lets pan, tap, press and release gestures take a touch only when it lands on a UI element tagged
 * "Shop Item Icon". Every other gesture type is refused at once, before any UI hit test. A single
 * instance, made on first access, is shared.
 */
using Utils;
using TouchScript;
using TouchScript.Gestures;
using UnityEngine.EventSystems;

namespace UIControllers
{
    class ShopUIControllerGestureDeleate : IGestureDelegate
    {
        private static ShopUIControllerGestureDeleate instance;
        public static ShopUIControllerGestureDeleate Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new ShopUIControllerGestureDeleate();
                }
                return instance;
            }
        }

        public bool ShouldReceiveTouch(Gesture gesture, TouchPoint touch)
        {
            if (gesture.IsPanGesture() || gesture is TapGesture || gesture is PressGesture || gesture is ReleaseGesture)
            {
                var hits = CanvasHelper.UIHits(touch);

                // Unlike the draggable-icon filter, a touch over no UI element is refused here,
                // since Exists on an empty list returns false.
                return hits.Exists(hit => hit.gameObject.tag == "Shop Item Icon");
            }

            return false;
        }

        public bool ShouldBegin(Gesture gesture)
        {
            return true;
        }

        public bool ShouldRecognizeSimultaneously(Gesture first, Gesture second)
        {
            return first.IsFriendly(second);
        }
    }
}
