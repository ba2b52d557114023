// Stand-in for UnityEngine.UI.VerticalLayoutGroup: a column layout; each frame its active children are stacked from the top down.
namespace UnityEngine.UI
{
	public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup
	{
		void LateUpdate()
		{
			RectTransform self = transform as RectTransform;
			if (self == null)
				return;
			float top = self.rect.yMax - padding.top;
			for (int i = 0; i < transform.childCount; i++)
			{
				RectTransform child = transform.GetChild(i) as RectTransform;
				if (child == null || !child.gameObject.activeSelf)
					continue;
				child.localPosition = new Vector3(child.localPosition.x, top - child.rect.yMax, child.localPosition.z);
				top -= child.rect.height;
			}
		}
	}
}
