using System;
using System.Collections.Generic;
using IoC;
using UnityEngine;

/// <summary>
/// Runs the actions handed over from other threads in its next Update, in the order they came.
/// Registered in Awake, so it has to be in the scene before SocialNetworksManager starts.
/// </summary>
public class MainThreadActionRunner : MonoBehaviour, IMainThreadActionRunner
{
	private Queue<Action> actions = new Queue<Action>();

	void Awake()
	{
		IoCContainer.RegisterInstance<IMainThreadActionRunner>(this);
	}

	public void run(Action action)
	{
		lock (actions)
		{
			actions.Enqueue(action);
		}
	}

	void Update()
	{
		while (true)
		{
			Action action;
			lock (actions)
			{
				if (actions.Count == 0)
				{
					return;
				}
				action = actions.Dequeue();
			}
			action();
		}
	}
}
