/*
 * Recycles FriendStardustIncome objects. Awake registers the pool and builds it from the
 * prototype, so get and release work only after Awake has run.
 */
using UnityEngine;
using Controllers;
using IoC;


public class FriendStardustIncomePool : LoggableBehaviour {
	public FriendStardustIncome prototype;

	protected override void Awake()
	{
		base.Awake();
		IoCContainer.RegisterInstance(this);
		pool = new GameObjectsPool<FriendStardustIncome>(prototype);
	}

    GameObjectsPool<FriendStardustIncome> pool;

	public FriendStardustIncome get()
	{
		return pool.Get();
	}

	public void release(FriendStardustIncome friendStardustIncome)
	{
		pool.Release(friendStardustIncome);
	}
}
