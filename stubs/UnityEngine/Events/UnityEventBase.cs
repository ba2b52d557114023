// Stand-in for UnityEngine.Events.UnityEventBase: the persistent (inspector-wired) calls of an event.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine.Events
{
	[Serializable]
	public abstract class UnityEventBase
	{
		[Serializable]
		class PersistentCall
		{
			public Object target;
			public string methodName;
		}

		[SerializeField] List<PersistentCall> m_PersistentCalls = new List<PersistentCall>();

		public void AddPersistentListener(Object target, string methodName)
		{
			m_PersistentCalls.Add(new PersistentCall { target = target, methodName = methodName });
		}

		protected void InvokePersistent(params object[] eventArguments)
		{
			foreach (PersistentCall call in m_PersistentCalls.ToArray()) {
				if (call.target == null)
					continue;
				object[] arguments = eventArguments;
				MethodInfo method = find(call.target.GetType(), call.methodName, eventArguments.Length);
				if (method == null) {
					arguments = new object[0];
					method = find(call.target.GetType(), call.methodName, 0);
				}
				if (method == null)
					throw new ArgumentException("Could not find method " + call.methodName + " on " + call.target.GetType().Name);
				try {
					method.Invoke(call.target, arguments);
				} catch (TargetInvocationException e) {
					ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				}
			}
		}

		static MethodInfo find(Type type, string name, int parameterCount)
		{
			foreach (MethodInfo method in type.GetMethods(BindingFlags.Public | BindingFlags.Instance))
				if (method.Name == name && method.GetParameters().Length == parameterCount)
					return method;
			return null;
		}
	}
}
