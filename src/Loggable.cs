using System;
using Controllers;

/// <summary>
/// Base for plain classes that log as LoggableBehaviour does.
/// </summary>
public class Loggable
{
	protected void LogException(Exception e)
	{
		Logger.LogException(e);
	}
}
