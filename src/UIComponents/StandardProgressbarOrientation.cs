/*
 * The side a standard progress bar is oriented to: left or right.
 */
namespace UIComponents
{
	public enum StandardProgressbarOrientation
	{
		Left,
		Right
	}
}
