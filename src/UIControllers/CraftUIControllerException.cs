/*
 * An exception type that carries only a message, passed on to the base Exception.
 */
using System;

namespace UIControllers
{
	public class CraftUIControllerException : Exception
	{
		public CraftUIControllerException(string message) : base(message) {}
	}
}
