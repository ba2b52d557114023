/*
 * Coroutine yield that waits for the next Spine End event on any track. Construction subscribes,
 * and the first End unsubscribes and clears keepWaiting so the coroutine resumes. It must be
 * created before the animation ends, or it waits for a later End.
 */
using Spine;
using Spine.Unity;
using Utils;

public class WaitForSpineAnimationEnd : UnityEngine.CustomYieldInstruction {

	private bool _keepWaiting;
	
	private WaitForSpineAnimationEnd(AnimationState animationState) {
		animationState.End += onAnimationStateEnd;
		_keepWaiting = true;
	}
	
	public WaitForSpineAnimationEnd(SkeletonGraphic skeletonGraphics) : this(skeletonGraphics.AnimationState) {

	}

	private void onAnimationStateEnd(AnimationState state, int trackIndex) {
		state.End -= onAnimationStateEnd;
		_keepWaiting = false;
	}

	public override bool keepWaiting {
		get {
			return _keepWaiting;
		}
	}
}
