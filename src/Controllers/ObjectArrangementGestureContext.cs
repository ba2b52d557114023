/*
 * Arrangement context for moving an already placed object. Accepting binds the object where it
 * stands, or back at its start position if it cannot be bound there. A move request is sent only
 * when the position changed, and then the context pops itself. Refusing puts the object back
 * first.
 */
using System;
using TouchScript.Gestures;
using UnityEngine;

namespace Controllers
{
	public class ObjectArrangementGestureContext : ObjectArrangementBaseGestureContext
	{

		protected override void registerInstance() {
			IoC.IoCContainer.RegisterInstance <ObjectArrangementGestureContext> (this);
		}

		public override void arrangementAccepted() {
			if (!worldController.objectCouldBeBoundToItsPosition (ObjectController)) {
				worldController.placeObject (ObjectController, initialPosition, 0, 0);
			}
			worldController.bindObjectToPosition (ObjectController);

			if (!ObjectController.Model.Position.Equals (initialPosition)) {
				new MoveObjectRequest ().run (ObjectController);
			}

			gesturesContextManager.popContext ();
		}

		public override void arrangementRefused () {
			worldController.placeObject (ObjectController, initialPosition, 0, 0);
			arrangementAccepted ();
		}
	}
}
