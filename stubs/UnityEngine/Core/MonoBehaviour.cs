// Stand-in for UnityEngine.MonoBehaviour: a scripted behaviour with messages, coroutines and Invoke.
using System;
using System.Collections;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool awakened;
		[NonSerialized] internal bool live;
		[NonSerialized] internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Coroutines.Start(this, routine);
		}

		public void StopCoroutine(Coroutine routine)
		{
			Coroutines.Stop(this, routine);
		}

		public void StopAllCoroutines()
		{
			Coroutines.StopAll(this);
		}

		public void Invoke(string methodName, float time)
		{
			Invokes.Add(this, methodName, time, -1f);
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			// A negative repeatRate runs once here; Unity throws for it.
			Invokes.Add(this, methodName, time, repeatRate);
		}

		public void CancelInvoke(string methodName)
		{
			Invokes.Cancel(this, methodName);
		}
	}
}
