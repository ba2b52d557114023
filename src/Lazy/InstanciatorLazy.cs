/*
 * Lazy value made by T's parameterless constructor on the first Force.
 */
namespace Lazy {
	public class InstanciatorLazy<T> : SimpleLazy<T> where T : new() {
		public InstanciatorLazy()
			: base(() => new LazyInitializerResult<T>(new T()))
		{
		}
	}
}
