/*
 * Runs the initializer on the first Force and keeps its result until invalidate; a wrapped null or
 * default value still counts as computed.
 */
using System;

namespace Lazy {
	public class SimpleLazy<T> {
		private Func<LazyInitializerResult<T>> initializer;

		private LazyInitializerResult<T> result;

		public SimpleLazy(Func<LazyInitializerResult<T>> initializer)
		{
			this.initializer = initializer;
		}

		public T Force {
			get {
				if (result == null) {
					result = initializer();
				}
				return result.Value;
			}
		}

		public void invalidate()
		{
			result = null;
		}
	}
}
