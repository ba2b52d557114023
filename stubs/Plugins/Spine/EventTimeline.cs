// Stand-in for Spine's EventTimeline: the events of an animation, fired as its time passes them.
namespace Spine {
	public class EventTimeline : Timeline {
		public Event[] Events { get; private set; }

		public EventTimeline (params Event[] events) {
			Events = events;
		}

		public void Apply (Skeleton skeleton, float lastTime, float time, ExposedList<Event> firedEvents, float alpha) {
			if (firedEvents == null) return;
			foreach (var e in Events)
				if (e.Time > lastTime && e.Time <= time) firedEvents.Add(e);
		}
	}
}
