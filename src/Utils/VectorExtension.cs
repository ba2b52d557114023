/*
 * Checks that both coordinates of a vector lie in the closed range from min to max.
 */
using UnityEngine;

namespace Utils
{
	public static class VectorExtension
	{
		public static bool BothComponentsInRange(this Vector2 vector, float min, float max)
		{
			return vector.x >= min && vector.x <= max && vector.y >= min && vector.y <= max;
		}
	}
}
