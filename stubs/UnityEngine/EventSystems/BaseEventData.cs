// Stand-in for UnityEngine.EventSystems.BaseEventData: data of a UI event.
namespace UnityEngine.EventSystems
{
	public class BaseEventData
	{
		readonly EventSystem m_EventSystem;

		public BaseEventData(EventSystem eventSystem) { m_EventSystem = eventSystem; }

		public bool used { get; private set; }
		public void Use() { used = true; }
	}
}
