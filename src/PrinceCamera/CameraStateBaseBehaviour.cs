/*
 * Adds a camera view to the gesture-context behaviour. On entry it pushes the context, parents the
 * main camera under the view and calls the view's OnEnter through an overridable hook; on exit it
 * clears the contexts and calls OnExit. Overriding pushContext or fireOnEnterEvent lets a subclass
 * hold entry back, as the planet view behaviour does.
 */
using UnityEngine;
using Lazy;
using IoC;
using Controllers;
using Events;

namespace PrinceCamera
{
    public abstract class CameraStateBaseBehaviour<TGestureContext, TCameraView> : CameraStateWithGestureContextBehaviour<TGestureContext>
        where TGestureContext : GesturesContext
        where TCameraView : CameraBaseView
    {
        private LazyDependency<TCameraView> _cameraView = new LazyDependency<TCameraView>();
        protected TCameraView cameraView { get { return _cameraView.Force; } }

        public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            base.OnStateEnter(animator, stateInfo, layerIndex);
            Camera.main.transform.SetParent(cameraView.transform);
            fireOnEnterEvent(animator, stateInfo, layerIndex);
        }

        protected virtual void fireOnEnterEvent(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            cameraView.OnEnter();
        }

        public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            base.OnStateExit(animator, stateInfo, layerIndex);
            cameraView.OnExit();
        }
    }
    
}
