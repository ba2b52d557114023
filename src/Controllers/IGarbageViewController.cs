/*
 * Garbage view steps: untouched, after the first hit, and after the last but one hit.
 */
namespace Controllers
{
	public interface IGarbageViewController
	{
		void untouched();

		void firstHit();

		void lastButOneHit();
	}
}
