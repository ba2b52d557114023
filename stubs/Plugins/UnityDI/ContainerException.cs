// Stands in for UnityDI's ContainerException: thrown when the container cannot resolve a type.
using System;

namespace UnityDI
{
	public class ContainerException : Exception
	{
		public ContainerException(string message) : base(message)
		{
		}
	}
}
