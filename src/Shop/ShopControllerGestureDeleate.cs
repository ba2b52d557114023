/*
 * A single, lazily created gesture delegate lets pan, tap, press and release gestures receive a
 * touch only when a UI raycast under it hits a shop item icon, while every gesture may begin.
 */
using TouchScript;
using TouchScript.Gestures;
using UnityEngine.EventSystems;
using Utils;
using System.Collections.Generic;

namespace Shop {
	class ShopControllerGestureDeleate : IGestureDelegate {
		static ShopControllerGestureDeleate instance;
		public static ShopControllerGestureDeleate Instance {
			get {
				if (instance == null) {
					instance = new ShopControllerGestureDeleate ();
				}
				return instance;
			}
		}

		public bool ShouldReceiveTouch (Gesture gesture, TouchPoint touch) {
			if (gesture.IsPanGesture () || gesture is TapGesture || gesture is PressGesture || gesture is ReleaseGesture) {
				List<RaycastResult> hits = CanvasHelper.UIHits (touch);
				// Any hit in the list counts, not just the topmost, so an icon beneath other UI
				// elements still qualifies.
				return hits.Exists (hit => {
					return hit.gameObject.tag == "Shop Item Icon";
				});

			}

			// Every other gesture type is refused all touches.
			return false;
		}

		public bool ShouldBegin (Gesture gesture) {
			return true;
		}

		public bool ShouldRecognizeSimultaneously (Gesture first, Gesture second) {
			return first.IsFriendly (second);
		}
	}
}
