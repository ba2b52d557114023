/*
 * The eight compass directions, cardinal ones first and then the diagonals.
 */
namespace UIComponents
{
	public enum Orientation
	{
		North,
		South,
		West,
		East,
		NorthWest,
		SouthWest,
		NorthEast,
		SouthEast
	}
}
