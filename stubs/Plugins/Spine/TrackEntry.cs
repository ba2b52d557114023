// Stand-in for Spine's TrackEntry: an animation playing on a track of an AnimationState.
namespace Spine {
	public class TrackEntry {
		internal float lastTime = -1;

		public Animation Animation { get; private set; }
		public bool Loop { get; private set; }
		public float Time { get; set; }

		public TrackEntry (Animation animation, bool loop) {
			Animation = animation;
			Loop = loop;
		}
	}
}
