using UnityEngine;
using UnityEngine.UI;

namespace UIComponents
{
	/// <summary>
	/// Progress bar drawn by an image's fill amount.
	/// </summary>
	public class StandardProgressbar : AbstractProgressbar
	{
		public Image Fill;

		private double percentage;

		public override double Percentage
		{
			get { return percentage; }
			set
			{
				percentage = Mathf.Clamp01((float)value);
				Fill.fillAmount = (float)percentage;
			}
		}
	}
}
