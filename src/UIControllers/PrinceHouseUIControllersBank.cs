/*
 * Registers itself in the IoC container in Awake and exposes the collections and achievements icon
 * controllers for lookup.
 */
using Controllers;
using IoC;
using UnityDI;
using UnityEngine;

namespace UIControllers
{
	public class PrinceHouseUIControllersBank : LoggableBehaviour
	{
		public AbstractObjectUIController CollectionsIcon;

		public AbstractObjectUIController AchievementsIcon;

		protected override void Awake()
		{
			base.Awake();
			IoCContainer.RegisterInstance(this);
		}
	}
}
