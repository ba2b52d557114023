// Stand-in for UnityEngine.UI.LayoutRebuilder: layouts are not computed here, so a rebuild does nothing.
namespace UnityEngine.UI
{
	public class LayoutRebuilder
	{
		public static void MarkLayoutForRebuild(RectTransform rect)
		{
		}
	}
}
