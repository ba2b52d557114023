using System.Collections.Generic;

namespace Utils
{
	public static class ListExtension
	{
		/// <summary>
		/// Grows the list with default values until it holds at least size entries; a longer list
		/// is left as it is.
		/// </summary>
		public static void Resize<T>(this List<T> list, int size)
		{
			while (list.Count < size)
			{
				list.Add(default(T));
			}
		}
	}
}
