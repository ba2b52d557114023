// Stand-in for Spine's Skeleton: keeps the animation it is posed with and the time of the pose.
namespace Spine {
	public class Skeleton {
		public SkeletonData Data { get; private set; }
		public Animation PosedAnimation { get; private set; }
		public float PosedTime { get; private set; }

		public Skeleton (SkeletonData data) {
			Data = data;
		}

		public void SetToSetupPose () {
			PosedAnimation = null;
			PosedTime = 0;
		}

		public void PoseWithAnimation (string animationName, float time, bool loop) {
			var animation = Data.FindAnimation(animationName);
			if (animation == null) return;
			PosedAnimation = animation;
			PosedTime = loop && animation.Duration != 0 ? time % animation.Duration : time;
		}
	}
}
