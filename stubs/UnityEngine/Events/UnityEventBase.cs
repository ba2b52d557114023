// Stand-in for UnityEngine.Events.UnityEventBase: the persistent (inspector-wired) calls of an event.
using System;
using System.Collections.Generic;
using System.Globalization;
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
			public bool hasArgument;
			public Object objectArgument;
			public string argument;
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
				MethodInfo method = find(call.target.GetType(), call.methodName, call.hasArgument ? 1 : eventArguments.Length);
				if (method == null && !call.hasArgument) {
					arguments = new object[0];
					method = find(call.target.GetType(), call.methodName, 0);
				}
				if (method == null)
					throw new ArgumentException("Could not find method " + call.methodName + " on " + call.target.GetType().Name);
				if (call.hasArgument)
					arguments = new object[] { staticArgument(call, method.GetParameters()[0].ParameterType) };
				try {
					method.Invoke(call.target, arguments);
				} catch (TargetInvocationException e) {
					ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				}
			}
		}

		static object staticArgument(PersistentCall call, Type type)
		{
			if (typeof(Object).IsAssignableFrom(type) || call.argument == null)
				return call.objectArgument;
			if (type.IsEnum)
				return Enum.Parse(type, call.argument);
			return Convert.ChangeType(call.argument, type, CultureInfo.InvariantCulture);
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
