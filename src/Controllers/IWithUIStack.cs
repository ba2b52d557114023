/*
 * Pushes a UI controller built from a prototype and pops one, both typed.
 */
using UIControllers;

namespace Controllers
{
	public interface IWithUIStack
	{
		T pushUI<T>(T UIControllerPrototype) where T : class, IAbstractObjectUIController;

		T popUI<T>() where T : class, IAbstractObjectUIController;
	}
}
