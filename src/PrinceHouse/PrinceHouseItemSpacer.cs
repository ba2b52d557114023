/*
 * Tints a spacer row's image, and its optional delimiter image, through write-only colour
 * properties.
 */
using UnityEngine;
using UnityEngine.UI;

using UIControllers;

namespace PrinceHouse {
	public class PrinceHouseItemSpacer : MonoBehaviour, IPaintableRow {

		public Image image = null;
		public Image delimiter = null;

		public Color Color {
			set {
				image.color = value;
			}
		}

		public Color DelimiterColor {
			set {
				// Delimiter may be left unassigned, and the colour is then dropped.
				if (delimiter != null)
					delimiter.color = value;
			}
		}
	}
}
