// Stand-in for UnityEngine.UI.Selectable: a UI control that can be made non-interactable.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class Selectable : UIBehaviour
	{
		[SerializeField] bool m_Interactable = true;

		public bool interactable { get { return m_Interactable; } set { m_Interactable = value; } }

		/// <summary>
		/// Groups are walked on each call; Unity caches this when groups change.
		/// </summary>
		public virtual bool IsInteractable()
		{
			if (!m_Interactable)
				return false;
			for (Transform t = transform; t != null; t = t.parent) {
				foreach (CanvasGroup group in t.GetComponents<CanvasGroup>()) {
					if (group.enabled && !group.interactable)
						return false;
					if (group.enabled && group.ignoreParentGroups)
						return true;
				}
			}
			return true;
		}
	}
}
