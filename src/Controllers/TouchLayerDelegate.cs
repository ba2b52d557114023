/*
 * Accepts every touch on the layer, but first hides all hints; the HintsBank is resolved once and
 * cached, and a failed resolve is only logged.
 */
using TouchScript.Layers;
using TouchScript;
using UIControllers;
using IoC;
using UnityEngine;

namespace Controllers {
	internal class TouchLayerDelegate: ILayerDelegate {
		private HintsBank hintsBank;

		public bool ShouldReceiveTouch(TouchLayer layer, TouchPoint touch) {
			try {
				
				if (hintsBank == null) {
					hintsBank = IoCContainer.Resolve<HintsBank> ();
				}
				
				hintsBank.hideAllHints ();
			} catch (UnityDI.ContainerException e) {
				Logger.LogException (e);
			}
			
			return true;
		}
	}
}
