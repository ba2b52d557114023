using UnityEngine;

namespace UIComponents
{
	/// <summary>
	/// Lays its active children out evenly on a circle of RadiusValue, the first one at the top.
	/// </summary>
	public class RoundGroup : MonoBehaviour
	{
		public float RadiusValue;

		void LateUpdate()
		{
			int count = 0;
			for (int i = 0; i < transform.childCount; i++)
			{
				if (transform.GetChild(i).gameObject.activeSelf)
				{
					count++;
				}
			}
			int index = 0;
			for (int i = 0; i < transform.childCount; i++)
			{
				var child = transform.GetChild(i) as RectTransform;
				if (child == null || !child.gameObject.activeSelf)
				{
					continue;
				}
				double angle = System.Math.PI / 2 - 2 * System.Math.PI * index / count;
				child.anchoredPosition = count == 1 ? Vector2.zero : new Vector2(RadiusValue * (float)System.Math.Cos(angle), RadiusValue * (float)System.Math.Sin(angle));
				index++;
			}
		}
	}
}
