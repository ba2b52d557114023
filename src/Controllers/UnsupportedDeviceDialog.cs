/*
 * Shows and hides a dialog by toggling its GameObject's active state, optionally revealing a label
 * with supplied debug text.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Controllers {
	public class UnsupportedDeviceDialog: MonoBehaviour {
	
		public Text debugLabel;
	
		public UnsupportedDeviceDialog() {
		}
	
		public void show() {
			this.gameObject.SetActive(true);
			this.debugLabel.gameObject.SetActive(false);
		}

		/// <summary>
		/// show() hides the label first, so this method must re-enable it afterwards.
		/// </summary>
		public void showWithDebugLabel(string debugLabelText) {
			this.show();
			this.debugLabel.gameObject.SetActive(true);
			this.debugLabel.text = debugLabelText;	
		}
	
		public void hide() {
			this.gameObject.SetActive(false);
		}
	}
}
