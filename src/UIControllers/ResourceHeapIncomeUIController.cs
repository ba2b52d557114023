/*
 * Moves an income icon toward its destination at a fixed speed, one step each time updatePosition
 * is called. On arrival it credits the resource to the user and shows it on the destination. It
 * then either triggers the Arrived animation, or schedules the destination to hide and releases
 * itself to the pool.
 */
using Controllers;
using Lazy;
using Models;
using UnityEngine;
using UnityEngine.UI;

namespace UIControllers
{
	/// <summary>
	/// Icon of an income flying from its heap to its destination panel; the resource is credited
	/// when it lands.
	/// </summary>
	public class ResourceHeapIncomeUIController : DependentBehaviour
	{
		private static int ArrivedParam = Animator.StringToHash("Arrived");

		private LazyDependency<UserController> _userController = new LazyDependency<UserController>();
		protected UserController userController { get { return _userController.Force; } }

		private LazyDependency<ResourceHeapsController> _resourceHeapsController = new LazyDependency<ResourceHeapsController>();
		protected ResourceHeapsController resourceHeapsController { get { return _resourceHeapsController.Force; } }

		public Image Icon;
		public float Speed = 1500f;

		public IResource Resource { get; set; }

		public ResourceHeapIncomeDestinationUIController Destination { get; set; }

		public bool Flying { get; private set; }

		void OnEnable()
		{
			// Each enable marks the icon as flying again.
			Flying = true;
		}

		public void updatePosition()
		{
			if (!Flying)
			{
				return;
			}
			Vector3 offset = Destination.transform.position - transform.position;
			float step = Speed * UnityEngine.Time.deltaTime;
			// The icon moves one step along the offset while more than a step remains, then snaps
			// to the destination. For example, Speed 1500 at 0.02 s per frame gives steps of 30
			// units.
			if (offset.magnitude > step)
			{
				transform.position = transform.position + offset * (step / offset.magnitude);
				return;
			}
			transform.position = Destination.transform.position;
			Flying = false;
			userController.income(Resource, true);
			Destination.display(Resource);
			Animator animator = GetComponent<Animator>();
			if (animator != null)
			{
				animator.SetTrigger(ArrivedParam);
			}
			else
			{
				Destination.delayedHide(3f);
				destroy();
			}
		}

		public void destroy()
		{
			Flying = false;
			resourceHeapsController.ResourceHeapIncomePool.Release(this);
		}
	}
}
