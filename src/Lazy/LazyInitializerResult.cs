/*
 * Wraps a value so a null or default one still marks the lazy as computed.
 */
namespace Lazy {
	public class LazyInitializerResult<T> {
		public T Value { get; private set; }

		public LazyInitializerResult(T value)
		{
			Value = value;
		}
	}
}
