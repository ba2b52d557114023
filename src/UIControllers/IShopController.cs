using Events;
using UnityEngine;
using UnityEngine.UI;

namespace UIControllers
{
	/// <summary>
	/// The shop dialog as other controllers drive it.
	/// </summary>
	public interface IShopController
	{
		ScrollRect _Scroll { get; }
		RectTransform _ItemsRectTransform { get; }
		EventGroup<DialogEventType, Event> _Events { get; }

		void display(ShopTabType tabType, string kind, bool showHint = false);
		void hide();
	}
}
