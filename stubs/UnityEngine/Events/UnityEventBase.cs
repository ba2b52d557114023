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
			public string argument;
		}

		[SerializeField] List<PersistentCall> m_PersistentCalls = new List<PersistentCall>();

		/// <summary>A call wired in the inspector, with the static argument given there (null for the event's own).</summary>
		public void AddPersistentListener(Object target, string methodName, string argument = null)
		{
			m_PersistentCalls.Add(new PersistentCall { target = target, methodName = methodName, argument = argument });
		}

		protected void InvokePersistent(params object[] eventArguments)
		{
			foreach (PersistentCall call in m_PersistentCalls.ToArray()) {
				if (call.target == null)
					continue;
				object[] arguments = eventArguments;
				MethodInfo method = find(call.target.GetType(), call.methodName, call.argument == null ? eventArguments.Length : 1);
				if (method != null && call.argument != null) {
					arguments = new[] { Convert.ChangeType(call.argument, method.GetParameters()[0].ParameterType, System.Globalization.CultureInfo.InvariantCulture) };
				} else if (method == null) {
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
