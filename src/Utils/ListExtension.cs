using System;
using System.Collections.Generic;

namespace Utils
{
	public static class ListExtension
	{
		/// <summary>
		/// Takes the matching items out of the list and returns them in their order.
		/// </summary>
		public static List<T> Extract<T>(this List<T> list, Predicate<T> match)
		{
			var extracted = list.FindAll(match);
			list.RemoveAll(match);
			return extracted;
		}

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
