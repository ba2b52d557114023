/*
 * The unit for spacing values: degrees or pixels.
 */
namespace UIComponents
{
	public enum SpacingUnit
	{
		Degree,
		Pixel
	}
}
