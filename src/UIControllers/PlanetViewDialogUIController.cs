/*
 * Dialog whose display first leaves the space camera view. If CameraSpaceView is active, it waits
 * for PlanetViewEnter, unsubscribes, and then shows; otherwise it shows at once through
 * actuallyDisplayed, which subclasses may override.
 */
using UnityEngine;
using Controllers;
using UnityDI;
using Events;
using PrinceCamera;

namespace UIControllers
{
	public class PlanetViewDialogUIController : DialogUIController
	{
		[Dependency]
		public CameraSpaceView CameraSpaceView
		{
			private get;
			set;
		}

		private void planetViewEnterHandler()
		{
			GameEvents.Camera[CameraEventType.PlanetViewEnter] -= planetViewEnterHandler;
			actuallyDisplayed();
		}

		protected virtual void actuallyDisplayed()
		{
			base.display();
		}

		public override void display()
		{
			buildUp.force();
			if (CameraSpaceView.IsActive)
			{
				GameEvents.Camera[CameraEventType.PlanetViewEnter] += planetViewEnterHandler;
				CameraSpaceView.toPlanetView();
			}
			else
			{
				actuallyDisplayed();
			}
		}
	}
}
