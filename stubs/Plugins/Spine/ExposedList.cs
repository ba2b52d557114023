// Stand-in for Spine's ExposedList<T>: a list whose backing array is open to read.
using System;

namespace Spine {
	public class ExposedList<T> {
		public T[] Items = new T[0];
		public int Count;

		public void Add (T item) {
			if (Count == Items.Length) Array.Resize(ref Items, Math.Max(4, Count * 2));
			Items[Count++] = item;
		}

		public T Find (Predicate<T> match) {
			for (int i = 0; i < Count; i++)
				if (match(Items[i])) return Items[i];
			return default(T);
		}

		public ExposedList<T> FindAll (Predicate<T> match) {
			var result = new ExposedList<T>();
			for (int i = 0; i < Count; i++)
				if (match(Items[i])) result.Add(Items[i]);
			return result;
		}
	}
}
