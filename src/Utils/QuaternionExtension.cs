using UnityEngine;

namespace Utils
{
	/// <summary>
	/// Splits a rotation into its turn about one axis (the twist) and works with that turn alone.
	/// </summary>
	public static class QuaternionExtension
	{
		public static Quaternion extract(this Quaternion rotation, QuaternionExtractAxis axis)
		{
			var twist = new Quaternion(
				axis == QuaternionExtractAxis.x ? rotation.x : 0,
				axis == QuaternionExtractAxis.y ? rotation.y : 0,
				axis == QuaternionExtractAxis.z ? rotation.z : 0,
				rotation.w);
			var length = Mathf.Sqrt(twist.x * twist.x + twist.y * twist.y + twist.z * twist.z + twist.w * twist.w);
			if (length == 0)
			{
				return Quaternion.identity;
			}
			return new Quaternion(twist.x / length, twist.y / length, twist.z / length, twist.w / length);
		}

		/// <summary>
		/// Degrees between the turns of the two rotations about the axis.
		/// </summary>
		public static float angleDiff(this Quaternion rotation, Quaternion other, QuaternionExtractAxis axis)
		{
			return Quaternion.Angle(rotation.extract(axis), other.extract(axis));
		}

		/// <summary>
		/// The turn of the rotation about the axis, with its angle multiplied by the factor.
		/// </summary>
		public static Quaternion scaleAlongAxis(this Quaternion rotation, QuaternionExtractAxis axis, float factor)
		{
			var twist = rotation.extract(axis);
			var component = axis == QuaternionExtractAxis.x ? twist.x : axis == QuaternionExtractAxis.y ? twist.y : twist.z;
			var angle = 2 * Mathf.Atan2(component, twist.w) * Mathf.Rad2Deg;
			var axisVector = axis == QuaternionExtractAxis.x ? Vector3.right : axis == QuaternionExtractAxis.y ? Vector3.up : Vector3.forward;
			return Quaternion.AngleAxis(angle * factor, axisVector);
		}
	}
}
