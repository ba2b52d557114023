// Stand-in for Spine's Animation: a named set of timelines lasting a duration.
namespace Spine {
	public class Animation {
		internal ExposedList<Timeline> timelines;

		public string Name { get; private set; }
		public float Duration { get; private set; }

		public Animation (string name, ExposedList<Timeline> timelines, float duration) {
			Name = name;
			this.timelines = timelines;
			Duration = duration;
		}

		/// <summary>
		/// A null skeleton isn't checked here; Spine throws ArgumentNullException.
		/// </summary>
		public void Apply (Skeleton skeleton, float lastTime, float time, bool loop, ExposedList<Event> events) {
			if (loop && Duration != 0) {
				if (lastTime >= 0) lastTime %= Duration;
				time %= Duration;
				if (time < lastTime) {
					apply(skeleton, lastTime, Duration, events);
					lastTime = -1;
				}
			}
			apply(skeleton, lastTime, time, events);
		}

		private void apply (Skeleton skeleton, float lastTime, float time, ExposedList<Event> events) {
			for (int i = 0; i < timelines.Count; i++)
				timelines.Items[i].Apply(skeleton, lastTime, time, events, 1);
		}
	}
}
