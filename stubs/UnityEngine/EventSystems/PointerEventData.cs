// Stand-in for UnityEngine.EventSystems.PointerEventData: data of a pointer (touch or mouse) event.
namespace UnityEngine.EventSystems
{
	public class PointerEventData : BaseEventData
	{
		public enum InputButton { Left = 0 }

		public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }

		public Vector2 position { get; set; }
		public InputButton button { get; set; }
	}
}
