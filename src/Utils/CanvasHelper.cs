using System.Collections.Generic;
using TouchScript;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Utils
{
	/// <summary>
	/// Finds what of the UI lies under a touch, and the root canvas the UI is drawn on.
	/// </summary>
	public static class CanvasHelper
	{
		private static Canvas canvas;

		public static Canvas Canvas
		{
			get
			{
				if (canvas == null)
				{
					canvas = System.Array.Find(Object.FindObjectsOfType<Canvas>(),
						c => c.transform.parent == null || c.transform.parent.GetComponentInParent<Canvas>() == null);
				}
				return canvas;
			}
		}

		public static List<RaycastResult> UIHits(TouchPoint touch)
		{
			var hits = new List<RaycastResult>();
			if (EventSystem.current != null)
			{
				var pointerEventData = new PointerEventData(EventSystem.current);
				pointerEventData.position = touch.Position;
				EventSystem.current.RaycastAll(pointerEventData, hits);
			}
			return hits;
		}

		public static bool pointOverUI(TouchPoint touch)
		{
			return UIHits(touch).Count > 0;
		}
	}
}
