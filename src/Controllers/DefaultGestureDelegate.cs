/*
 * Supplies one lazily created, shared gesture delegate for TouchScript. Touches over UI elements
 * are refused, every gesture may begin, and two gestures are recognized together only when the
 * first reports the second as friendly.
 */
using TouchScript;
using TouchScript.Gestures;
using Utils;

namespace Controllers {
	class DefaultGestureDelegate : IGestureDelegate {
		private static DefaultGestureDelegate instance;
		
		public DefaultGestureDelegate() {
		}
		
		public static DefaultGestureDelegate Instance {
			get { 
				if (instance == null) {
					instance = new DefaultGestureDelegate ();
				} 
				return instance;
			}
		}
		
		public bool ShouldReceiveTouch(Gesture gesture, TouchPoint touch) {
			return !CanvasHelper.pointOverUI (touch);
		}
		
		public bool ShouldBegin(Gesture gesture) {
			return true;
		}
		
		public bool ShouldRecognizeSimultaneously(Gesture first, Gesture second) {
			return first.IsFriendly(second);
		}
	}
}
