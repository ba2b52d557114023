// Stand-in for UnityEngine.EventSystems.BaseEventData: data of a UI event.
namespace UnityEngine.EventSystems
{
	public class BaseEventData
	{
		readonly EventSystem m_EventSystem;

		public BaseEventData(EventSystem eventSystem) { m_EventSystem = eventSystem; }
	}
}
