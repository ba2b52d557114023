/*
 * Animator state behaviour for the fall state. It overrides no callbacks, so entering the state
 * runs only the base behaviour.
 */
using Controllers;
using IoC;
using UIUtils;
using UnityEngine;
using Utils;

namespace UIControllers.FallingResourceHeap {
    public class FallingResourceHeapItemUIControllerFallBehaviour : StateMachineBehaviour {
        #region implemented abstract members of StateMachineBehaviour

        #endregion
    }
}
