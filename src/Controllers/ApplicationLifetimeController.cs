/*
 * Shows the exit dialog on Escape: each frame Update checks the key and calls display on the
 * ExitUIController, resolved lazily on the first press.
 */
using UnityEngine;

using UnityDI;
using Events;
using proto;
using Lazy;

using Controllers;
using UIControllers;
using UnityEngine.UI;

namespace Controllers
{
	public class ApplicationLifetimeController : DependentBehaviour
	{
		LazyDependency<ExitUIController> ExitUIController;
		
    	protected override void Awake()
    	{
    		base.Awake();

			ExitUIController = new LazyDependency<ExitUIController>();
		}
		
		void Update()
		{
			// GetKey is true on every frame the key is held, so display is called repeatedly while
			// Escape stays down.
			if(Input.GetKey(KeyCode.Escape))
			{
				ExitUIController.Force.display();
			}
		}
	}
}
