/*
 * Adds stardust amounts, collects by tap or otherwise, and hears of the object's destruction.
 */
namespace Controllers
{
	public interface IObjectStardustController
	{
		void add(int amount);

		void collect(bool byTap);

		void objectDestoroyed();
	}
}
