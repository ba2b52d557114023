using System;
using UnityEngine;

namespace TouchScript.Gestures
{
    /// <summary>
    /// Describes a gesture which can transform a target.
    /// </summary>
    public interface ITransformGesture
    {
        /// <summary>
        /// Occurs when transformation is started.
        /// </summary>
        event EventHandler<EventArgs> TransformStarted;

        /// <summary>
        /// Occurs when transform is updated some way.
        /// </summary>
        event EventHandler<EventArgs> Transformed;

        /// <summary>
        /// Occurs when transformation ends.
        /// </summary>
        event EventHandler<EventArgs> TransformCompleted;

        /// <summary>
        /// Transforms target.
        /// </summary>
        /// <param name="target"><see cref="Transform"/> to transform.</param>
        void ApplyTransform(Transform target);
    }
}
