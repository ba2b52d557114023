/*
 * One member, release, for objects that are handed back after use.
 */
namespace Controllers
{
	public interface IPoolable
	{
		void release();
	}
}
