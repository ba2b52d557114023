using System;

namespace UIControllers
{
	/// <summary>
	/// Resource renderer with a hint button; listeners learn of a tap on it.
	/// </summary>
	public class ResourceRendererWithHintButtonUIController : ResourceRendererUIController
	{
		public event Action onHintClick;

		public void hintClick()
		{
			if (onHintClick != null)
			{
				onHintClick();
			}
		}
	}
}
