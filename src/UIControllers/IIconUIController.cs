namespace UIControllers
{
	/// <summary>
	/// Icons that hang over their object in the world.
	/// </summary>
	public interface IIconUIController : IAbstractObjectUIController
	{
	}
}
