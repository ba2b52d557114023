// Stand-in for UnityEngine.UI.HorizontalOrVerticalLayoutGroup: a row or column layout.
namespace UnityEngine.UI
{
	public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup
	{
	}
}
