// Stand-in for UnityEngine.ScriptableObject: a data asset created with CreateInstance; receives Awake/OnEnable.
using System;

namespace UnityEngine
{
	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject
		{
			return (T)CreateInstance(typeof(T));
		}

		public static ScriptableObject CreateInstance(Type type)
		{
			ScriptableObject instance = type.GetConstructor(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
				? (ScriptableObject)Activator.CreateInstance(type, true)
				: (ScriptableObject)System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
			Messages.Send(instance, "Awake");
			Messages.Send(instance, "OnEnable");
			return instance;
		}
	}
}
