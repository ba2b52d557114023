/*
 * Grid of Width by Height cells, indexed by x and y, with lookup of the cell or of a cell range, 1
 * by 1 by default, under a world point.
 */
using UnityEngine;

namespace Grid
{
	public interface IGrid
	{
		int Width { get; }

		int Height { get; }

		GridCell this[int x, int y] { get; }

		GridCell Center { get; }

		GridCell cellByPoint(Vector3 point);

		GridCellsRange cellRangeByPoint(Vector3 point, int sizeX = 1, int sizeY = 1);
	}
}
