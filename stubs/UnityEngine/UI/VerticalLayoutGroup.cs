// Stand-in for UnityEngine.UI.VerticalLayoutGroup: a column layout.
namespace UnityEngine.UI
{
	public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup
	{
	}
}
