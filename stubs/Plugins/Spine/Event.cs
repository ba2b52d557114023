// Stand-in for Spine's Event: an event keyed at a time of an animation.
namespace Spine {
	public class Event {
		public EventData Data { get; private set; }
		public float Time { get; private set; }

		public Event (float time, EventData data) {
			Time = time;
			Data = data;
		}
	}
}
