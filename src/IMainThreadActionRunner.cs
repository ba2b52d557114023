using System;

/// <summary>
/// Hands an action from any thread to the main thread, where Unity objects may be touched.
/// </summary>
public interface IMainThreadActionRunner
{
	void run(Action action);
}
