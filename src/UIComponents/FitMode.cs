/*
 * Which size a fit uses: the RectTransform's own, the layout minimum or the layout preferred size.
 */
namespace UIComponents
{
	public enum FitMode
	{
		RectTransformSize,
		LayoutMinSize,
		LayoutPreferredSize
	}
}
