// Stand-in for Spine's AnimationState: plays animations on tracks as time passes, raising their keyed events and the end of each.
using System;

namespace Spine {
	public class AnimationState {
		public delegate void StartEndDelegate (AnimationState state, int trackIndex);
		public delegate void EventDelegate (AnimationState state, int trackIndex, Spine.Event e);

		private readonly ExposedList<TrackEntry> tracks = new ExposedList<TrackEntry>();
		private readonly ExposedList<Spine.Event> events = new ExposedList<Spine.Event>();
		private readonly SkeletonData data;

		public event StartEndDelegate End;
		public event EventDelegate Event;

		public float TimeScale = 1;

		public AnimationState (SkeletonData data) {
			this.data = data;
		}

		public TrackEntry GetCurrent (int trackIndex) {
			return trackIndex < tracks.Count ? tracks.Items[trackIndex] : null;
		}

		public TrackEntry SetAnimation (int trackIndex, string animationName, bool loop) {
			var animation = data.FindAnimation(animationName);
			if (animation == null) throw new ArgumentException("Animation not found: " + animationName, "animationName");
			ClearTrack(trackIndex);
			while (tracks.Count <= trackIndex) tracks.Add(null);
			return tracks.Items[trackIndex] = new TrackEntry(animation, loop);
		}

		public void ClearTrack (int trackIndex) {
			if (GetCurrent(trackIndex) == null) return;
			tracks.Items[trackIndex] = null;
			if (End != null) End(this, trackIndex);
		}

		public void Update (float delta) {
			for (int i = 0; i < tracks.Count; i++) {
				if (tracks.Items[i] != null) tracks.Items[i].Time += delta * TimeScale;
			}
		}

		public void Apply (Skeleton skeleton) {
			for (int i = 0; i < tracks.Count; i++) {
				var entry = tracks.Items[i];
				if (entry == null) continue;

				events.Count = 0;
				entry.Animation.Apply(skeleton, entry.lastTime, entry.Time, entry.Loop, events);
				skeleton.PoseWithAnimation(entry.Animation.Name, entry.Time, entry.Loop);
				entry.lastTime = entry.Time;
				for (int e = 0; e < events.Count; e++) {
					if (Event != null) Event(this, i, events.Items[e]);
				}

				// Non-looping entries are cleared here, in Apply, once time reaches the duration;
				// Spine clears them in Update and also raises a Complete event, which this stub
				// never raises.
				if (!entry.Loop && entry.Time >= entry.Animation.Duration && GetCurrent(i) == entry) ClearTrack(i);
			}
		}
	}
}
