/*
 * Builds a square grid of cells from the vertices and normals of a mesh, and registers itself in
 * the IoC container as the grid. Cells can be read by index with a bounds check, by the centre, or
 * by a point, which narrows an index range step by step.
 */
using UnityEngine;

namespace Grid
{
	public class MeshBasedGrid: MonoBehaviour, IGrid
	{
		private GridCell[,] cells;

		public Mesh Mesh;

		public int Width { get; private set; }

		public int Height { get; private set; }

		private void Awake()
		{
			IoC.IoCContainer.RegisterInstance<IGrid, MeshBasedGrid>(this);

			if(Mesh != null)
			{
				var vertexes = Mesh.vertices;
				var normals = Mesh.normals;

				// The side length is the square root of the vertex count, rounded down. For
				// example, 100 vertices give a 10 by 10 grid.
				Width = Height = (int)Mathf.Sqrt(vertexes.Length);
				cells = new GridCell[Width, Height];

				for(var i = 0; i < vertexes.Length; i++)
				{
					// Vertices are read row by row: with Width 10, vertex 23 becomes cell (3, 2).
					// The normals array is indexed in step with the vertices.
					var x = i % Width;
					var y = i / Height;
					cells[x, y] = new GridCell(vertexes[i], normals[i], x, y);
				}
			}
		}

		private void Start()
		{
		}

		private bool isValid(int x, int y)
		{
			return 0 <= x && x < Width && 0 <= y && y < Height;
		}

		public GridCell this[int x, int y]
		{
			get
			{
				if(!isValid(x, y))
				{
					// Throwing here gives a grid message and not an array index error.
					throw new GridException("cell indexes [" + x + "," + y + "] out of bounds");
				}

				return cells[x, y];
			}
		}

		public GridCell cellByPoint(Vector3 point)
		{
            return cellFromRangeByPoint(point, cellRangeByPoint(point));
		}

        /// <summary>
        /// Returns the min corner cell of the range.
        /// </summary>
        public GridCell cellFromRangeByPoint(Vector3 point, GridCellsRange cellsRange)
        {
            return cells[cellsRange.minX, cellsRange.minY];
        }

        /// <summary>
        /// Halves the column range and the row range in turn, keeping the half whose end cell is
        /// nearer the point, until both spans are no wider than sizeX and sizeY. The loop stops
        /// after 10 passes to avoid looping forever.
        /// </summary>
        public GridCellsRange cellRangeByPoint(Vector3 point, int sizeX = 1, int sizeY = 1)
        {
            int left = 0;
            int right = Width - 1;
            int up = 0;
            int down = Height - 1;

            bool result;
            int safeBreak = 0;
            do
            {
                // A 1025-wide grid needs about 10 halvings, so larger grids reach this limit.
                if (++safeBreak > 10) throw new GridException("cannot find cell by point");
                result = true;
                // Width 5, sizeX 1: span 0 to 4 becomes 0 to 2 or 2 to 4, then a 1-wide span, and
                // the loop ends.
                if (right - left > sizeX)
                {
                    if (cells[left, up].distance(point) < cells[right, up].distance(point))
                    {
                        right = (left + right) / 2;
                    }
                    else
                    {
                        left = (left + right) / 2;
                    }
                    result = false;
                }
                if (down - up > sizeY)
                {
                    // Rows are compared along column left, which has already been updated in this
                    // pass.
                    if (cells[left, up].distance(point) < cells[left, down].distance(point))
                    {
                        down = (up + down) / 2;
                    }
                    else
                    {
                        up = (up + down) / 2;
                    }
                    result = false;
                }
            }
            while (result != true);

            return new GridCellsRange(left, up, right, down);
        }

		public GridCell Center
		{
			get
			{ return cells[Width / 2, Height / 2]; }
		}
	}
}
