namespace UIControllers
{
	/// <summary>
	/// Panels that frame their object on the screen.
	/// </summary>
	public interface IEmbracingUIController : IAbstractObjectUIController
	{
	}
}
