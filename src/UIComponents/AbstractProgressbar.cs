using UnityEngine;

namespace UIComponents
{
	/// <summary>
	/// A bar filled to Percentage (0..1); PercentageLeft is the same fill measured from the left
	/// edge, whichever side the bar fills from.
	/// </summary>
	public abstract class AbstractProgressbar : MonoBehaviour
	{
		public StandardProgressbarOrientation Orientation;

		public abstract double Percentage { get; set; }

		public double PercentageLeft
		{
			get { return Orientation == StandardProgressbarOrientation.Left ? Percentage : 1 - Percentage; }
			set { Percentage = Orientation == StandardProgressbarOrientation.Left ? value : 1 - value; }
		}
	}
}
