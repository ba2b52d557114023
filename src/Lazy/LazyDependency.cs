/*
 * Resolves T from IoCContainer, by name when one is given, on the first Force and keeps it.
 */
using IoC;
using UnityDI;

namespace Lazy {
	public class LazyDependency<T> : SimpleLazy<T> {
		public LazyDependency(bool canBeNull = false, string name = null)
			: base(() => new LazyInitializerResult<T>(resolve(canBeNull, name)))
		{
		}

		private static T resolve(bool canBeNull, string name)
		{
			try {
				return IoCContainer.Resolve<T>(name);
			} catch (ContainerException) {
				// With canBeNull, a ContainerException yields default(T), which is kept like any
				// value until invalidate.
				if (canBeNull) {
					return default(T);
				}
				throw;
			}
		}
	}
}
