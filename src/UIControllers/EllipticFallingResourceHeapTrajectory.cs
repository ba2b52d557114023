/*
 * Gives a falling heap a curved path from center plus the up axis to center plus the aside axis,
 * plus an approximate arc Length used to scale its speed.
 */
using UnityEngine;

namespace UIControllers
{
	public class EllipticFallingResourceHeapTrajectory : IFallingResourceHeapTrajectory
	{
		private Vector3 center;
		private Vector3 upDirectedAxis;
		private Vector3 asideDirectedAxis;

		public EllipticFallingResourceHeapTrajectory (Vector3 center, Vector3 upDirectedAxis, Vector3 asideDirectedAxis)
		{
			this.center           = center;
			this.upDirectedAxis   = upDirectedAxis;
			this.asideDirectedAxis = asideDirectedAxis;

			this.StartPosition = this.center + this.upDirectedAxis;

			// For axis lengths a = b = 1 this gives 12.566371 · 1 / 2 / 4 ≈ 1.571, a quarter of a
			// unit circle.
			this.Length = (12.566371f * this.upDirectedAxis.magnitude * this.asideDirectedAxis.magnitude + Mathf.Pow(this.upDirectedAxis.magnitude - this.asideDirectedAxis.magnitude, 2)) / (this.upDirectedAxis.magnitude + this.asideDirectedAxis.magnitude) / 4;
		}

		public float Length {get; private set; }
		public Vector3 StartPosition {get; private set; }

		public Vector3 calculate (float normalizedTime)
		{
			// Time 0 yields StartPosition and time 1 yields center plus the aside axis.
			var culculationResult = this.center + Vector3.Slerp(this.upDirectedAxis, this.asideDirectedAxis, normalizedTime);
			return culculationResult;
		}
	}
}
