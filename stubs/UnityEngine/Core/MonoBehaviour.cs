// Stand-in for UnityEngine.MonoBehaviour: a scripted behaviour with messages, coroutines and Invoke.
using System;
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool awakened;
		[NonSerialized] internal bool live;
		[NonSerialized] internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Coroutines.Start(this, routine, null);
		}

		public Coroutine StartCoroutine(string methodName)
		{
			return StartCoroutine(methodName, null);
		}

		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo method = Messages.Find(GetType(), methodName, value == null ? 0 : 1);
			if (method == null)
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			IEnumerator routine = (IEnumerator)method.Invoke(this, value == null ? null : new object[] { value });
			return Coroutines.Start(this, routine, methodName);
		}

		public void StopCoroutine(IEnumerator routine)
		{
			Coroutines.Stop(this, routine);
		}

		public void StopCoroutine(Coroutine routine)
		{
			Coroutines.Stop(this, routine);
		}

		public void StopCoroutine(string methodName)
		{
			Coroutines.Stop(this, methodName);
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
			Invokes.Add(this, methodName, time, repeatRate);
		}

		public void CancelInvoke()
		{
			Invokes.Cancel(this, null);
		}

		public void CancelInvoke(string methodName)
		{
			Invokes.Cancel(this, methodName);
		}

		public bool IsInvoking()
		{
			return Invokes.IsInvoking(this, null);
		}

		public bool IsInvoking(string methodName)
		{
			return Invokes.IsInvoking(this, methodName);
		}

		public static void print(object message)
		{
			Debug.Log(message);
		}
	}
}
