// Stand-in for the engine's message dispatch: finds Awake, Update, ... by name on a script's class, as Unity does.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Messages
	{
		static readonly Dictionary<(Type, string, int), MethodInfo> cache = new Dictionary<(Type, string, int), MethodInfo>();

		internal static MethodInfo Find(Type type, string name, int parameterCount)
		{
			var key = (type, name, parameterCount);
			MethodInfo found;
			lock (cache)
			{
				if (cache.TryGetValue(key, out found))
					return found;
			}
			for (Type t = type; t != null && found == null; t = t.BaseType)
			{
				foreach (MethodInfo method in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (method.Name == name && method.GetParameters().Length == parameterCount && !method.IsGenericMethodDefinition)
					{
						found = method;
						break;
					}
				}
			}
			lock (cache)
				cache[key] = found;
			return found;
		}

		internal static object Send(Object target, string name, params object[] args)
		{
			MethodInfo method = Find(target.GetType(), name, args.Length);
			if (method == null)
				return null;
			return Call(target, method, args);
		}

		internal static object Call(Object target, MethodInfo method, object[] args)
		{
			try
			{
				return method.Invoke(target, args.Length == 0 ? null : args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException ?? e, target);
				return null;
			}
		}
	}
}
