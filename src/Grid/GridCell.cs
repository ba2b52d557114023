/*
 * Describes one grid point in local space: position, surface normal, the rotation that turns world
 * up onto that normal, and integer coordinates. The apply overloads place a transform, set a line
 * renderer point or map the position through a matrix.
 */
using UnityEngine;

namespace Grid
{
	public struct GridCell
	{
		public GridCell(Vector3 position, Vector3 normal, int x, int y)
		{
			Position = position;
			Normal = normal;
			// Worked out once here. A normal of (0, 1, 0) gives the identity rotation.
			Rotation = Quaternion.FromToRotation(Vector3.up, normal);
			X = x;
			Y = y;
		}

		/// <summary>
		/// Copies the stored rotation instead of working it out again from the normal.
		/// </summary>
		public GridCell(GridCell prototype)
		{
			Position = prototype.Position;
			Normal = prototype.Normal;
			Rotation = prototype.Rotation;
			X = prototype.X;
			Y = prototype.Y;
		}

        public Vector3 Position { get; private set; }

		public Vector3 Normal { get; private set; }

		public Quaternion Rotation { get; private set; }

		public int X { get; private set; }

		public int Y { get; private set; }

		public void apply(Transform transform)
		{
			transform.localPosition = Position;
			transform.localRotation = Rotation;
		}

        public void apply(int index, LineRenderer lineRenderer)
        {
            lineRenderer.SetPosition(index, Position);
        }

        /// <summary>
        /// MultiplyPoint3x4 ignores projection, so it suits affine matrices such as local-to-world.
        /// </summary>
        public Vector3 apply(Matrix4x4 matrix)
        {
            return matrix.MultiplyPoint3x4(Position);
        }

        public float distance(Vector3 position)
        {
            return (Position - position).magnitude;
        }

		public override string ToString()
		{
			return string.Format("[GridCell: X={0}, Y={1}, position={2}, rotation={3}]", X, Y, Position, Rotation.eulerAngles);
		}
	}
}
