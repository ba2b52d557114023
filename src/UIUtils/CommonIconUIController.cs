using UIControllers;

namespace UIUtils
{
	/// <summary>
	/// Icon over any kind of object.
	/// </summary>
	public class CommonIconUIController : IconUIController
	{
	}
}
