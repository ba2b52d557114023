using TouchScript.Gestures;
using UnityEngine;

namespace TouchScript
{
    /// <summary>
    /// Global gesture manager interface.
    /// </summary>
    public interface IGestureManager
    {
        /// <summary>
        /// Gets or sets the global gesture delegate.
        /// </summary>
        /// <value>The global gesture delegate.</value>
        IGestureDelegate GlobalGestureDelegate { get; set; }
    }
}
