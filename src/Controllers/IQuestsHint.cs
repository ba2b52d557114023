/*
 * A hint with a short description, runnable when CanPerform says it can be run.
 */
namespace Controllers
{
	public interface IQuestsHint
	{
		bool CanPerform { get; }

		string ShortDesc { get; }

		void run();
	}
}
