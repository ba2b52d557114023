// Stand-in for UnityEngine.EventSystems.IEventSystemHandler: marks a receiver of UI events.
namespace UnityEngine.EventSystems
{
	public interface IEventSystemHandler
	{
	}
}
