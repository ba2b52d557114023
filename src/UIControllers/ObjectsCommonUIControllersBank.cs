/*
 * Holds inspector references to a FallStardustsIconUIController and a LockedObjectUIController,
 * and registers itself with IoCContainer on Awake.
 */
using UnityEngine;
using Controllers;
using IoC;
using UnityDI;

namespace UIControllers {
public class ObjectsCommonUIControllersBank : LoggableBehaviour
{
	public FallStardustsIconUIController StardustIconUIController;
	public LockedObjectUIController lockedObjectUIController;

	protected override void Awake() {
		base.Awake();
		IoCContainer.RegisterInstance(this);
	}
}
}
