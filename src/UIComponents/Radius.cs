/*
 * Whether a radius is implicit or given explicitly.
 */
namespace UIComponents
{
	public enum Radius
	{
		Implicit,
		Explicit
	}
}
