/*
 * Coroutine yield that waits for a Spine animation event. It subscribes on construction and, once
 * a matching event arrives, unsubscribes and lets the coroutine resume.
 */
using Spine;
using Spine.Unity;
using Utils;

public class WaitForSpineAnimationEvent : UnityEngine.CustomYieldInstruction {

	private string eventName;
	private bool _keepWaiting;
	
	private WaitForSpineAnimationEvent(AnimationState animationState, string eventName) {
		this.eventName = eventName;
		animationState.Event += onAnimationStateEvent;
		_keepWaiting = true;
	}
	
	public WaitForSpineAnimationEvent(SkeletonGraphic skeletonGraphics, string eventName = null) : this(skeletonGraphics.AnimationState, eventName) {

	}

	private void onAnimationStateEvent(AnimationState state, int trackIndex, Event e) {
		// A null or empty name matches any event. Otherwise only an event whose data name equals
		// eventName ends the wait, so "hit" ignores "step".
		if (string.IsNullOrEmpty(eventName) || e.Data.Name == eventName) {
			state.Event -= onAnimationStateEvent;
			_keepWaiting = false;
		}
	}

	public override bool keepWaiting {
		get {
			return _keepWaiting;
		}
	}
}
