using System.Collections.Generic;

namespace Controllers
{
	/// <summary>
	/// A stack kept in a list, so an item can also be taken out from under the top.
	/// </summary>
	public class BasedOnListStack<T> where T : class
	{
		private readonly List<T> items = new List<T>();

		public int Count
		{
			get { return items.Count; }
		}

		public void Push(T item)
		{
			items.Add(item);
		}

		public T Peek()
		{
			return items.Count > 0 ? items[items.Count - 1] : null;
		}

		public T Pop()
		{
			var top = Peek();
			items.RemoveAt(items.Count - 1);
			return top;
		}

		/// <summary>
		/// Takes the item nearest the top out of the stack; returns it, or null when it is not there.
		/// </summary>
		public T Remove(T item)
		{
			var index = items.LastIndexOf(item);
			if (index < 0)
			{
				return null;
			}
			items.RemoveAt(index);
			return item;
		}
	}
}
