/*
 * Requests newly grown garbage when the nearest grow time arrives and animates garbage into the
 * world one piece at a time. Setting NearestGrowTime measures the wait against the time provider:
 * a positive wait schedules the request, otherwise it runs at once unless negative deltas are
 * being skipped. Skipping is on from Awake and follows the user's stage, staying on only while
 * that stage comes before "c_fox_scope_reward_collected". growGarbages queues controllers, and a
 * repeating call places one every quarter second until the queue empties.
 */
using System;
using IoC;
using Models;
using Lazy;
using Utils;
using Controllers;
using System.Collections.Generic;

public class GrowthGarbageController : DependentBehaviour
{
	protected ITimeProvider timeProvider {get {return _timeProvider.Force; } }
	protected WorldController worldController {get {return _worldController.Force; } }
	protected UserController userController { get { return _userController.Force;}}


	LazyDependency<ITimeProvider> _timeProvider = new LazyDependency<ITimeProvider>();
	LazyDependency<WorldController> _worldController = new LazyDependency<WorldController>();
	LazyDependency<UserController> _userController = new LazyDependency<UserController>(canBeNull:true);
	
	
	private double nearestGrowTime;

	private bool skipNegativeTimeDelta;

	//queue for growning the garbage
	private Queue<GarbageController> growQueue;

	protected override void Awake ()
	{
		base.Awake ();
		IoC.IoCContainer.RegisterInstance(this);
		skipNegativeTimeDelta = true;
		growQueue = new Queue<GarbageController> ();
	}

	public void updateSkipNegativeTimeDelta()
	{
		
		string stage = userController.Model.Stage;
		int index = Array.IndexOf(Stages.StagesOrder, stage);
		
		// With the user's stage at index 3 and the reward stage at 7, skipping stays on; an
		// unknown stage gives −1 and turns it off.
		skipNegativeTimeDelta = index >= 0 && index < Array.IndexOf(Stages.StagesOrder, "c_fox_scope_reward_collected");
	}
	
	public void handleStageUpdate()
	{
		updateSkipNegativeTimeDelta();
		
		if(!skipNegativeTimeDelta)
			getGrownGarbage ();
	}

	//perform the API call
	private void getGrownGarbage()
	{
		var wrapper = new GrownGarbageRequest();
		wrapper.run();
	}

	public double NearestGrowTime
	{
		get{ return nearestGrowTime; } 
		set
		{
			buildUp.force();
			nearestGrowTime = value;

			double waitTime = getWaitTillNextGrownGarbage ();

			if(waitTime > 0)
				this.InvokeUnique("getGrownGarbage", (float)waitTime);
			//get garbage also when time is negative, which is usualy the case on building
			else
			if(!skipNegativeTimeDelta)
				getGrownGarbage();
		}
	}

	private double getWaitTillNextGrownGarbage()
	{
		// With a nearest time of 1000 and a current time of 990, this returns 10, which becomes
		// the invoke delay.
		return NearestGrowTime - timeProvider.time;
	}

	private void growNextGarbage()
	{
		//if all grown already, stop growing
		if (growQueue.Count == 0) {
			// The repeating call cancels itself once the queue is drained, so later batches
			// restart it.
			CancelInvoke ("growNextGarbage");
		} else {
			GarbageController controller = growQueue.Dequeue ();
			worldController.placeObject (controller, 0, 0);
			worldController.bindObjectToPosition (controller);
			controller.AnimationController.appear();
		}
			
	}

	public void growGarbages(List<GarbageController> garbages)
	{
		foreach(GarbageController controller in garbages)
		{
			growQueue.Enqueue(controller);
		}
		// The first garbage appears at once, then one more every 0.25 seconds.
		this.InvokeRepeatingUnique ("growNextGarbage", 0, 0.25f);
	}
}
