// Stand-in for Spine's SkeletonData: the animations of a skeleton, as its data asset holds them.
namespace Spine {
	public class SkeletonData {
		public ExposedList<Animation> Animations = new ExposedList<Animation>();

		public Animation FindAnimation (string animationName) {
			return Animations.Find(animation => animation.Name == animationName);
		}
	}
}
