// Stand-in for UnityEngine.EventSystems.EventSystem: finds the UI graphics under a screen position.
using System.Collections.Generic;
using UnityEngine.UI;

namespace UnityEngine.EventSystems
{
	public class EventSystem : UIBehaviour
	{
		static readonly List<EventSystem> systems = new List<EventSystem>();

		public static EventSystem current { get { return systems.Count > 0 ? systems[0] : null; } }

		protected virtual void OnEnable() { systems.Add(this); }
		protected virtual void OnDisable() { systems.Remove(this); }

		/// <summary>
		/// Unity asks its raycaster modules, such as a GraphicRaycaster on a canvas. This stub
		/// instead tests every active raycast-target Graphic under a Canvas, comparing its
		/// world-corner rectangle directly with the screen position, and puts the graphic that
		/// comes later in hierarchy order first.
		/// </summary>
		public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
		{
			raycastResults.Clear();
			var hits = new List<Graphic>();
			var corners = new Vector3[4];
			foreach (Graphic graphic in FindObjectsOfType<Graphic>()) {
				if (!graphic.isActiveAndEnabled || !graphic.raycastTarget || graphic.rectTransform == null)
					continue;
				if (graphic.GetComponentInParent<Canvas>() == null || !blocksRaycasts(graphic.transform))
					continue;
				graphic.rectTransform.GetWorldCorners(corners);
				Vector2 min = Vector2.Min(Vector2.Min(corners[0], corners[1]), Vector2.Min(corners[2], corners[3]));
				Vector2 max = Vector2.Max(Vector2.Max(corners[0], corners[1]), Vector2.Max(corners[2], corners[3]));
				if (Rect.MinMaxRect(min.x, min.y, max.x, max.y).Contains(eventData.position))
					hits.Add(graphic);
			}
			hits.Sort((a, b) => comparePaths(hierarchyPath(b.transform), hierarchyPath(a.transform)));
			for (int i = 0; i < hits.Count; i++)
				raycastResults.Add(new RaycastResult { gameObject = hits[i].gameObject, screenPosition = eventData.position, index = i });
		}

		static bool blocksRaycasts(Transform transform)
		{
			for (Transform t = transform; t != null; t = t.parent) {
				foreach (CanvasGroup group in t.GetComponents<CanvasGroup>()) {
					if (!group.enabled)
						continue;
					if (!group.blocksRaycasts)
						return false;
					if (group.ignoreParentGroups)
						return true;
				}
			}
			return true;
		}

		static List<int> hierarchyPath(Transform transform)
		{
			var path = new List<int>();
			for (Transform t = transform; t != null; t = t.parent)
				path.Insert(0, t.GetSiblingIndex());
			return path;
		}

		static int comparePaths(List<int> a, List<int> b)
		{
			for (int i = 0; i < a.Count && i < b.Count; i++)
				if (a[i] != b[i])
					return a[i].CompareTo(b[i]);
			return a.Count.CompareTo(b.Count);
		}
	}
}
