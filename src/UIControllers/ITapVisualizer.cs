using UnityEngine;

namespace UIControllers
{
	/// <summary>
	/// Marks the point of the screen where the player has tapped.
	/// </summary>
	public interface ITapVisualizer
	{
		void visualize(Vector2 screenPosition);
	}
}
