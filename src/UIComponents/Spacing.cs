/*
 * Whether spacing is implicit or given explicitly.
 */
namespace UIComponents
{
	public enum Spacing
	{
		Implicit,
		Explicit
	}
}
