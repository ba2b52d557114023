// Stand-in for UnityEngine.UI.HorizontalLayoutGroup: a row layout.
namespace UnityEngine.UI
{
	public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup
	{
	}
}
