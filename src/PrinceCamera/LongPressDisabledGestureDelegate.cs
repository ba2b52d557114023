/*
 * Gesture delegate that accepts every touch and lets any pair of gestures recognize together, but
 * never lets a gesture it is assigned to begin.
 */
using TouchScript;
using TouchScript.Gestures;

namespace PrinceCamera
{
    class LongPressDisabledGestureDelegate : IGestureDelegate
    {
        public bool ShouldReceiveTouch (Gesture gesture, TouchPoint touch)
        {
            return true;
        }

        public bool ShouldBegin (Gesture gesture)
        {
            return false;
        }

        public bool ShouldRecognizeSimultaneously (Gesture first, Gesture second)
        {
            return true;
        }
    }
}
