/*
 * Base for behaviours that log through Logger with a per-instance switch, which Awake turns on
 * only in debug builds. A subclass that sets Loggable must do so after base.Awake, or its value is
 * overwritten.
 */
using System;
using UnityEngine;

namespace Controllers
{
	public abstract class LoggableBehaviour : MonoBehaviour
	{
		protected LoggableBehaviour()
		{ }

		protected virtual void Awake()
		{
			Loggable = UnityEngine.Debug.isDebugBuild;
		}

		protected virtual void Start()
		{ }

		protected virtual Color DefaultLogColor{ get { return Color.white; } }

		protected bool Loggable {
			get;
			set;
		}

		protected void Log(object message, Color color)
		{
			Logger.Log (Loggable, message, color);
		}

		protected void LogFormat(string format, params object[] args) 
		{
			Logger.LogFormat(Loggable, DefaultLogColor, format, args);
		}

		protected void Log(object message)
		{
			Log(message, DefaultLogColor);
		}

		protected void LogException(Exception e) 
		{
			// Exceptions are passed to Logger without the Loggable flag.
			Logger.LogException(e);
		}
	}
}
