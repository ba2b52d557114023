/*
 * Decides which TouchScript gestures may take a touch. A touch over no UI element goes to any
 * gesture, while one over UI goes only to pan gestures, and only if some hit object is tagged
 * "Draggable Icon". A single instance, made on first access, is shared.
 */
using Utils;
using TouchScript;
using TouchScript.Gestures;
using UnityEngine.EventSystems;

namespace UIControllers
{
    class DraggableItemsGesturesDelegate : IGestureDelegate
    {
        private static DraggableItemsGesturesDelegate instance;
        public static DraggableItemsGesturesDelegate Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new DraggableItemsGesturesDelegate();
                }
                return instance;
            }
        }

        public bool ShouldReceiveTouch(Gesture gesture, TouchPoint touch)
        {
            var hits = CanvasHelper.UIHits(touch);
            // No UI hits means the touch is off the canvas, so scene gestures still get it.
            if (hits.Count == 0)
            {
                return true;
            }
            return hits.Exists(hit => hit.gameObject.tag == "Draggable Icon") && gesture.IsPanGesture();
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
