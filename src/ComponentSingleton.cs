using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One component of each type, made on its own object under the given parent the first time it is asked for.
/// </summary>
public static class ComponentSingleton
{
	private static readonly Dictionary<Type, Component> singletons = new Dictionary<Type, Component>();

	public static T get<T>(Transform parent) where T : Component
	{
		Component singleton;
		if (!singletons.TryGetValue(typeof(T), out singleton) || singleton == null)
		{
			var gameObject = new GameObject(typeof(T).Name);
			gameObject.transform.SetParent(parent, false);
			singleton = gameObject.AddComponent<T>();
			singletons[typeof(T)] = singleton;
		}
		return (T)singleton;
	}

	public static void deleteSingleton<T>() where T : Component
	{
		singletons.Remove(typeof(T));
	}
}
