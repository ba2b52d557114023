/*
 * Two-value enum; by default numbering ONE is 0 and TWO is 1.
 */
namespace proto.tuples
{
	public enum DictIdx
	{
		ONE,
		TWO
	}
}
