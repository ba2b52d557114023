/*
 * Exception type that carries only a message, with no extra fields.
 */
using System;

namespace Controllers
{
	public class ObjectControllersFactoryException : Exception
	{
		public ObjectControllersFactoryException(string message) : base(message)
		{
		}
	}
}
