/*
 * Schedules periodic stardust falls and hands fallen stardust to object controllers. Setting
 * LastTime computes the time left until LastTime + Cooldown, then either schedules
 * performStardustFall for that moment or runs it at once. Each run advances LastTime by Cooldown,
 * which schedules the next run, and sends a FetchEventsRequest. handleStardustedObjects matches
 * incoming records to controllers by object id. The time panel is shown while the user's stardust
 * is at or below DisplayTimerLimit, and this is rechecked on every stardust change.
 */
using System;
using IoC;
using Lazy;
using UIControllers;
using Models;
using System.Collections.Generic;
using Events;
using UnityEngine;
using Utils;
using Controllers;

public class FallStardustsController : LoggableBehaviour
{
	#region variables

	private LazyDependency<ITimeProvider> _timeProvider = new LazyDependency<ITimeProvider>();
	protected ITimeProvider timeProvider{
		get{
			return _timeProvider.Force;
		}
	}

	private LazyDependency<FallStardustsAnimationUIController> _fallStardustsAnimationUIController = new LazyDependency<FallStardustsAnimationUIController>();
	protected FallStardustsAnimationUIController fallStardustsAnimationUIController{
		get{
			return _fallStardustsAnimationUIController.Force;
		}
	}

	private LazyDependency<WorldController> _worldController = new LazyDependency<WorldController>();
	protected WorldController worldController{
		get{
			return _worldController.Force;
		}
	}

	private LazyDependency<StardustCurrencyRendererUIController> _stardustCurrencyRendererUIController = new LazyDependency<StardustCurrencyRendererUIController>();
	protected StardustCurrencyRendererUIController stardustCurrencyRendererUIController{
		get{
			return _stardustCurrencyRendererUIController.Force;
		}
	}

	private LazyDependency<FallStardustsTimePanelUIController> _fallStardustsTimePanelUIController = new LazyDependency<FallStardustsTimePanelUIController>();
	protected FallStardustsTimePanelUIController fallStardustsTimePanelUIController{
		get{
			return _fallStardustsTimePanelUIController.Force;
		}
	}

	private LazyDependency<UserController> _userController = new LazyDependency<UserController>(true);
	protected UserController userController{
			get{
			return _userController.Force;
		}
	}

	public double Cooldown;

	private int limit;
	private int displayTimerLimit;
	private double lastTime;

	#endregion

	protected override void Awake(){
		base.Awake();
		IoCContainer.RegisterInstance<FallStardustsController>(this);
		GameEvents.Resource[ResourceEventType.Changed] += resourceChangedHandler;
		Loggable = false;
	}

	#region fallStars

	private void resourceChangedHandler(IResource resource){
		if(resource is Stardust){
			if(ShouldDisplayTimer){
				fallStardustsTimePanelUIController.display();
			}else{
				fallStardustsTimePanelUIController.hide();
			}
		}
	}

	private void performStardustFall(){
		Log("performStardustFall", Color.green);
		// This catches up one Cooldown per call. With LastTime 100, Cooldown 60 and time 250, the
		// setter runs two falls immediately (LastTime becomes 160, then 220) and schedules the
		// next one in 30 seconds.
		LastTime += Cooldown;
		new FetchEventsRequest().run();
	}

	#region advanced

	public double LastTime{
		get{
			return lastTime;
		}
		set{
			lastTime = value;
			double waitTillNextStardustFall = getWaitTillNextStardustFall();
			Log("waitTillNextStardustFall "+waitTillNextStardustFall, Color.green);
			if(waitTillNextStardustFall > 0.0f){
				this.InvokeUnique("performStardustFall", (float)waitTillNextStardustFall);
			}else{
				performStardustFall();
			}
		}
	}

	#endregion

	#endregion

	#region handling

	public double getWaitTillNextStardustFall(){
		// The result is negative when a fall is overdue.
		return lastTime + Cooldown - timeProvider.time;
	}

	public void handleStardustedObjects(List<StardustedObjectModel> stardustedObjects){
		WorldController worldController = IoCContainer.Resolve<WorldController>();
		// Controllers under the parent of the first location, inactive ones included, are gathered
		// once and then searched for each record.
		IAbstractObjectController[] controllers = worldController.Locations[0].transform.parent.GetComponentsInChildren<IAbstractObjectController>(true);
		bool hasSuchControllers = false;
		foreach(StardustedObjectModel stardustedObject in stardustedObjects){
			// A record whose object has no controller is skipped, and the animation plays only if
			// at least one record matched.
			IAbstractObjectController stardustedObjectController = Array.Find(controllers, testedObjectController=>testedObjectController.Model.Id == stardustedObject.ObjectId);
			if(stardustedObjectController != null){
				hasSuchControllers = true;
				stardustedObjectController.StardustController.add(stardustedObject.Stardust);
			}
		}
		if(hasSuchControllers){
			fallStardustsAnimationUIController.display();
		}
	}

	#endregion

	#region liabilities

	#region stardust countdown

	public int Limit{
		get{
			return limit;
		}
		set{
			limit = value;
			stardustCurrencyRendererUIController.SetLimitParams(true, limit);
		}
	}

	public int DisplayTimerLimit{
		get{
			return displayTimerLimit;
		}
		set{
			displayTimerLimit = value;
			// Setting the limit can only show the panel; hiding waits for the next stardust
			// change.
			if(ShouldDisplayTimer){
				fallStardustsTimePanelUIController.display();
			}
		}
	}

	private bool ShouldDisplayTimer{
		get{
			// With DisplayTimerLimit 5, the panel shows at 5 stardust and hides at 6.
			return userController.Model.Stardust.Amount <= displayTimerLimit;
		}
	}

	#endregion

	#endregion

	protected override Color DefaultLogColor{
		get{
			return Color.magenta;
		}
	}
}
