// Stand-in for UnityEngine.EventSystems.EventTriggerType: the events an EventTrigger can react to.
namespace UnityEngine.EventSystems
{
	public enum EventTriggerType
	{
		PointerClick = 4
	}
}
