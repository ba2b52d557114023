using UnityEngine;

namespace Utils
{
	public static class RectTransformExtension
	{
		/// <summary>
		/// The screen rectangle the transform covers, from its world corners as an overlay canvas places them.
		/// </summary>
		public static Rect getScreenRect(this RectTransform rectTransform)
		{
			var corners = new Vector3[4];
			rectTransform.GetWorldCorners(corners);
			var min = Vector2.Min(corners[0], corners[2]);
			var max = Vector2.Max(corners[0], corners[2]);
			return Rect.MinMaxRect(min.x, min.y, max.x, max.y);
		}
	}
}
