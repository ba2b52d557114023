/*
 * Component holding the Title, Icon and GoogleSenderId strings set in the inspector; it has no
 * logic.
 */
using IoC;
using Models;
using UnityDI;
using UnityEngine;

namespace Controllers {
	public class RemoteNotificationsController : DependentBehaviour {
		public string Title;
		public string Icon;
		public string GoogleSenderId;
	}
}
