/*
 * Exception thrown by the grid code for lookups that fail.
 */
using System;

namespace Grid
{
	public class GridException: Exception
	{
        public GridException(string message) : base(message)
        {
        }
	}
}
