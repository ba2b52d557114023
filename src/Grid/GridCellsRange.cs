/*
 * A rectangle of cell indexes, min and max inclusive on both axes.
 */
using UnityEngine;

namespace Grid
{
	public struct GridCellsRange
	{
		public int minX;
		public int maxX;
		public int minY;
		public int maxY;

		/// <summary>
		/// Parameter order is minX, minY, maxX, maxY, which differs from the field order.
		/// </summary>
		public GridCellsRange(int minX, int minY, int maxX, int maxY)
		{
			this.minX = minX;
			this.minY = minY;
			this.maxX = maxX;
			this.maxY = maxY;
		}
	}
}
