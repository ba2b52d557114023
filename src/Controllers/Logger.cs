using System;
using UnityEngine;

namespace Controllers
{
	/// <summary>
	/// The game's log: messages go to the engine's console only when the caller is loggable.
	/// </summary>
	public static class Logger
	{
		public static void Log(bool loggable, object message, Color color)
		{
			if (loggable)
			{
				UnityEngine.Debug.Log(message);
			}
		}

		public static void LogFormat(bool loggable, Color color, string format, params object[] args)
		{
			if (loggable)
			{
				UnityEngine.Debug.LogFormat(format, args);
			}
		}

		public static void LogException(Exception e)
		{
			UnityEngine.Debug.LogException(e);
		}
	}
}
