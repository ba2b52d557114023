using UIComponents;
using UnityEngine;

namespace UIControllers
{
	/// <summary>
	/// Speech balloon hint with a title and a description under it.
	/// </summary>
	public class DescriptionHintUIController : SpeechBalloonHintUIController
	{
		public LocalizableText Description;

		public new void show(RectTransform alignTo, string title = "", bool localize = true, SpeechBalloonHintKind hintKind = SpeechBalloonHintKind.Default)
		{
			base.show(alignTo, title, localize, hintKind);
		}
	}
}
