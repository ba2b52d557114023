/*
 * Shared gesture delegate: pan and press gestures take a touch only over no UI or a "Fertilizer
 * Area" object; every gesture may begin, and friendly ones run together.
 */
using UnityEngine;
using TouchScript.Gestures;
using Utils;

namespace Controllers {
    class FertilizerAreaFriendlyGestureDeleate : TouchScript.IGestureDelegate {

        private static FertilizerAreaFriendlyGestureDeleate instance; 
        public static FertilizerAreaFriendlyGestureDeleate Instance {
            get {
                // Created lazily on first access and reused afterwards.
                if (instance == null) {
                    instance = new FertilizerAreaFriendlyGestureDeleate();
                }
                return instance; 
            }
        }

        public bool ShouldReceiveTouch(TouchScript.Gestures.Gesture gesture, TouchScript.TouchPoint touch){
            if (gesture.IsPanGesture()  || gesture is PressGesture ) {
                var hits = CanvasHelper.UIHits(touch);
                // An empty hit list means the touch is outside all UI, so it is accepted; other
                // gesture types are refused below.
                return hits.Count == 0 || hits.Exists(hit => hit.gameObject.tag == "Fertilizer Area");
            }

            return false; 
        }

        public bool ShouldBegin(Gesture gesture) => true;

        public bool ShouldRecognizeSimultaneously(Gesture first, Gesture second) => first.IsFriendly(second);
    }
}
