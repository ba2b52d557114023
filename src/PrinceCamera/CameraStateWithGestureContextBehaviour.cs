/*
 * Base for camera animator states that own gesture handling. Entering a state builds up the
 * behaviour's dependencies and pushes the gesture context resolved for it; leaving clears the
 * manager's whole stack.
 */
using UnityEngine;
using IoC;
using Lazy;

namespace PrinceCamera
{
    public abstract class CameraStateWithGestureContextBehaviour<TGestureContext> : StateMachineBehaviour where TGestureContext : Controllers.GesturesContext 
    {
        private LazyDependency<Controllers.GesturesContextManager> _gesturesContextManager = new LazyDependency<Controllers.GesturesContextManager>();
        protected Controllers.GesturesContextManager gesturesContextManager { get { return _gesturesContextManager.Force; } }
        
        public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            // StateMachineBehaviour instances are created by the Animator, so the container builds
            // this one up on every entry, before pushContext runs.
            IoCContainer.BuildUp(this);
            pushContext(animator, stateInfo, layerIndex);
        }

        protected virtual void pushContext(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            // Resolved by gestureContextName, which is null unless a subclass overrides it.
            gesturesContextManager.pushContext(IoCContainer.Resolve<TGestureContext>(gestureContextName));
        }
        
        public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            // Clears every context, not only the one this state pushed.
            gesturesContextManager.clearStack();
        }

        protected virtual string gestureContextName
        {
            get { return null; }
        }
        
    }
}
