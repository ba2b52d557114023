/*
 * Shows or hides an info icon from OrdersForComplete notifications: Appeared shows it, Disappeared
 * hides it. The component registers itself with IoCContainer and turns off logging in Awake, and
 * listens only while enabled.
 */
using UnityEngine;
using UnityDI;
using IoC;
using Controllers;
using Events;
using UnityEngine.UI;

namespace UIControllers
{
	public class OrdersButtonUIController : DependentBehaviour
	{
		public Image InfoIcon;

		protected override void Awake()
		{
			base.Awake();
			IoCContainer.RegisterInstance(this);
			Loggable = false;
		}

		protected override void Start()
		{
			base.Start();
			// OnEnable runs before Start, so an Appeared event arriving between them is cleared
			// here.
			Clear();
		}

		private void OnEnable()
		{
			GameEvents.OrdersForComplete[NotificationEventType.Appeared] += OnOrdersForCompleteAppeared;
			GameEvents.OrdersForComplete[NotificationEventType.Disappeared] += OnOrdersForCompleteDisappeared;
		}

		private void OnDisable()
		{
			GameEvents.OrdersForComplete[NotificationEventType.Appeared] -= OnOrdersForCompleteAppeared;
			GameEvents.OrdersForComplete[NotificationEventType.Disappeared] -= OnOrdersForCompleteDisappeared;
		}

		private void OnOrdersForCompleteAppeared()
		{
			InfoIcon.gameObject.SetActive(true);
		}

		private void OnOrdersForCompleteDisappeared()
		{
			InfoIcon.gameObject.SetActive(false);
		}

		public void Clear()
		{
			InfoIcon.gameObject.SetActive(false);
		}
	}
}
