using Controllers;
using Lazy;
using UnityEngine;
using UnityEngine.UI;

namespace UIComponents
{
	/// <summary>
	/// Text given as a localization key; RawText shows a string as it is.
	/// </summary>
	public class LocalizableText : MonoBehaviour
	{
		private LazyDependency<LocalizationController> _localizationController = new LazyDependency<LocalizationController>();
		protected LocalizationController localizationController { get { return _localizationController.Force; } }

		public Text Label;

		public string text
		{
			get { return Label.text; }
			set { Label.text = localizationController[value]; }
		}

		public string RawText
		{
			set { Label.text = value; }
		}

		public bool IsActive()
		{
			return isActiveAndEnabled;
		}
	}
}
