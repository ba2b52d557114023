// Stand-in for UnityEngine.EventSystems.PointerEventData: data of a pointer (touch or mouse) event.
namespace UnityEngine.EventSystems
{
	public class PointerEventData : BaseEventData
	{
		public enum InputButton { Left = 0, Right = 1, Middle = 2 }

		public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }

		public Vector2 position { get; set; }
		public Vector2 pressPosition { get; set; }
		public InputButton button { get; set; }
	}
}
