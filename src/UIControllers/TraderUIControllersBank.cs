/*
 * Holds an inspector reference to an orders icon and registers itself with IoCContainer on Awake.
 */
using UnityEngine;
using Controllers;
using IoC;
using UnityDI;

namespace UIControllers {
public class TraderUIControllersBank : LoggableBehaviour
{
	public AbstractObjectUIController OrdersIcon;

	protected override void Awake() {
		base.Awake();
		IoCContainer.RegisterInstance(this);
	}
}
}
