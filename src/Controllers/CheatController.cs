/*
 * Runs debug actions on the game state. Resources are added locally and then reported with a cheat
 * request, stardust is added to object controllers under every location, and settings and the
 * server-side user can be reset. Gift and friend-action cheats are forwarded to the gifts
 * repository or sent as requests. The controller registers itself in the IoC container during
 * Awake, where the lazy UserController dependency is also created, and it logs in yellow.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

using Models;
using Lazy;
using IoC;
using Events;
using UnityDI;

namespace Controllers
{

	public class CheatController : DependentBehaviour
	{
		/// <summary>
		/// Filled by the dependency framework through the public setter and only readable inside
		/// this class.
		/// </summary>
		[Dependency]
		public GameDataController GameDataController { private get; set; }

		LazyDependency<UserController>      UserController;
		LazyDependency<ISettingsManager>    _settingsManager               = new LazyDependency<ISettingsManager>              ();
		LazyDependency<IGiftsRepository>    _giftsRepository               = new LazyDependency<IGiftsRepository>              ();

		protected ISettingsManager settingsManager { get { return _settingsManager.Force; } }
		protected IGiftsRepository giftsRepository { get { return _giftsRepository.Force; } }

		protected override void Awake()
		{
			base.Awake();
			
			IoCContainer.RegisterInstance<CheatController>(this);
			UserController = new LazyDependency<UserController>();
		}

    	public void addResource(IResource resource)
    	{
			// Applies the resource to the local user before sending the request, so the change
			// shows without waiting for the server.
			UserController.Force.income(resource, false, true);
    		new CheatAddResourceRequest().run(resource);
    	}

    	public void fallStarDusts()
    	{
    		WorldController locations = IoCContainer.Resolve<WorldController>();
    		foreach(LocationController location in locations.Locations)
    		{
    			// Searches from the location's parent and includes inactive objects, so every
    			// object controller under that parent, not only under the location, gets one
    			// stardust.
    			IAbstractObjectController[] controllers = location.transform.parent.GetComponentsInChildren<IAbstractObjectController>(true);
    			System.Array.ForEach(controllers, (obj) => obj.StardustController.add(1));
    		}
    		Debug.Log("fallStarDusts");
    	}

    	public void resetUser()
    	{
			// Local settings are cleared before the server reset request is sent.
			settingsManager.resetSettings();
			new CheatResetRequest().run();
    	}

    	public void addGift()
    	{
    		giftsRepository.cheatAddGift();
    	}

    	public void resetGiftsSend()
    	{
    		giftsRepository.cheatResetSend();
    	}

    	public void resetFriendActions()
    	{
    		new ResetFriendActionsRequest().run();
    	}

    	public void pushNotification()
    	{
    		string msg = "test push "+System.DateTime.Now.ToString();
    	}
    	
    	void timeAdvanced()
    	{
    		GameDataController.loadGameData(true);
    	}

    	public void toFuture()
    	{
    	}
		/// <summary>
		/// Log lines from this controller are shown in yellow.
		/// </summary>
		protected override Color DefaultLogColor { get { return Color.yellow; } }

	}
}
