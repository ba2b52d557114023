/*
 * Marker interface with no members; implementing it only tags the type.
 */
namespace Controllers
{
	public interface IPanningGesturesContext
	{
	}
}
