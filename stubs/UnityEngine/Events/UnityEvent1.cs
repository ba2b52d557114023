// Stand-in for UnityEngine.Events.UnityEvent<T0>: an event with one argument, inspector-wired and runtime listeners.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	[Serializable]
	public abstract class UnityEvent<T0> : UnityEventBase
	{
		readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();

		public void AddListener(UnityAction<T0> call) { calls.Add(call); }
		public void RemoveAllListeners() { calls.Clear(); }

		public void Invoke(T0 arg0)
		{
			InvokePersistent(arg0);
			foreach (UnityAction<T0> call in calls.ToArray())
				call(arg0);
		}
	}
}
