// Stand-in for Spine's EventData: the named event that an animation's keys fire.
namespace Spine {
	public class EventData {
		public string Name { get; private set; }

		public EventData (string name) {
			Name = name;
		}
	}
}
