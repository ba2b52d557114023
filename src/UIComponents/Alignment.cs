/*
 * Alignment choices; NoAlignment is explicitly zero, so it is the default value.
 */
namespace UIComponents
{
	public enum Alignment
	{
		NoAlignment = 0,
		Center
	}
}
