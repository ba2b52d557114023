// Stand-in for UnityEngine.EventSystems.IPointerClickHandler: receives UI clicks.
namespace UnityEngine.EventSystems
{
	public interface IPointerClickHandler : IEventSystemHandler
	{
		void OnPointerClick(PointerEventData eventData);
	}
}
