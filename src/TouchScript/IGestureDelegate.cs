using TouchScript.Gestures;

namespace TouchScript
{
    /// <summary>
    /// A singleton object which can control gesture recognition behavior.
    /// </summary>
    public interface IGestureDelegate
    {
        /// <summary>
        /// Called before receiving <see cref="TouchPoint"/>.
        /// </summary>
        /// <param name="gesture">The <see cref="Gesture"/>.</param>
        /// <param name="touch">The <see cref="TouchPoint"/>.</param>
        /// <returns><c>true</c> if gesture should receive this touch.</returns>
        bool ShouldReceiveTouch(Gesture gesture, TouchPoint touch);

        /// <summary>
        /// Called when a higher level gesture tries to begin running.
        /// </summary>
        /// <param name="gesture">The <see cref="Gesture"/>.</param>
        /// <returns><c>true</c> if gesture is allowed to start.</returns>
        bool ShouldBegin(Gesture gesture);

        /// <summary>
        /// Called when two gestures want to recognize simultaneously.
        /// </summary>
        /// <param name="first">The <see cref="Gesture"/> running first.</param>
        /// <param name="second">The <see cref="Gesture"/> requesting  simultaneous recognition.</param>
        /// <returns><c>true</c> if both gestures can recognize simultaneously.</returns>
        bool ShouldRecognizeSimultaneously(Gesture first, Gesture second);
    }
}
