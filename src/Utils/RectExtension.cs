/*
 * Small Rect helpers: shift by an offset, the bounding rectangle of two rectangles, their overlap,
 * and a containment test on corners.
 */
using UnityEngine;

namespace Utils
{
	public static class RectExtension
	{
		public static Rect add(this Rect rect, Vector2 offset)
		{
			return new Rect(rect.position + offset, rect.size);
		}

		public static Rect union(this Rect rect, Rect other)
		{
			return Rect.MinMaxRect(
				Mathf.Min(rect.xMin, other.xMin), Mathf.Min(rect.yMin, other.yMin),
				Mathf.Max(rect.xMax, other.xMax), Mathf.Max(rect.yMax, other.yMax));
		}

		/// <summary>
		/// The overlap of the two rectangles; an empty rectangle when they do not overlap.
		/// </summary>
		public static Rect intersection(this Rect rect, Rect other)
		{
			var xMin = Mathf.Max(rect.xMin, other.xMin);
			var yMin = Mathf.Max(rect.yMin, other.yMin);
			var xMax = Mathf.Min(rect.xMax, other.xMax);
			var yMax = Mathf.Min(rect.yMax, other.yMax);
			// Rectangles that only touch pass this test, since equal bounds are allowed: x ranges
			// 0–2 and 2–5 give a zero-width rectangle at 2, not Rect.zero.
			return xMin > xMax || yMin > yMax ? Rect.zero : Rect.MinMaxRect(xMin, yMin, xMax, yMax);
		}

		public static bool Contains(this Rect rect, Rect other)
		{
			// Unity's Rect.Contains excludes the max edges, so a rectangle sharing the right or
			// top edge, itself included, is not contained.
			return rect.Contains(other.min) && rect.Contains(other.max);
		}
	}
}
