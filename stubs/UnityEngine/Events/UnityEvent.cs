// Stand-in for UnityEngine.Events.UnityEvent: an event without arguments, inspector-wired and runtime listeners.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	[Serializable]
	public class UnityEvent : UnityEventBase
	{
		readonly List<UnityAction> calls = new List<UnityAction>();

		public void AddListener(UnityAction call) { calls.Add(call); }
		public void RemoveListener(UnityAction call) { calls.Remove(call); }

		public void Invoke()
		{
			InvokePersistent();
			foreach (UnityAction call in calls.ToArray())
				call();
		}
	}
}
