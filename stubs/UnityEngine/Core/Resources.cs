// Stand-in for UnityEngine.Resources: loads through Engine.resourceLoader, by default a blank prefab named after the path.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		public static T Load<T>(string path) where T : Object
		{
			return Load(path, typeof(T)) as T;
		}

		public static Object Load(string path, Type systemTypeInstance)
		{
			string key = systemTypeInstance.FullName + ":" + path;
			Object result;
			if (loaded.TryGetValue(key, out result) && result != null)
				return result;
			result = Engine.resourceLoader == null ? null : Engine.resourceLoader(path, systemTypeInstance);
			GameObject prefab = result as GameObject;
			if (prefab != null && typeof(Component).IsAssignableFrom(systemTypeInstance))
				result = prefab.GetComponent(systemTypeInstance);
			if (result != null && !systemTypeInstance.IsInstanceOfType(result))
				result = null;
			if (result != null)
				loaded[key] = result;
			return result;
		}

		internal static Object DefaultLoader(string path, Type type)
		{
			string name = path.Substring(path.LastIndexOf('/') + 1);
			if (type == typeof(Object) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
			{
				GameObject prefab = Engine.CreatePrefab(name);
				// Adds the requested component so the load succeeds, where Unity gives null for a
				// prefab that lacks it.
				if (typeof(Component).IsAssignableFrom(type) && !type.IsAbstract && prefab.GetComponent(type) == null)
					prefab.AddComponent(type);
				return prefab;
			}
			if (typeof(ScriptableObject).IsAssignableFrom(type))
			{
				ScriptableObject asset = ScriptableObject.CreateInstance(type);
				asset.name = name;
				return asset;
			}
			if (type.GetConstructor(Type.EmptyTypes) != null)
			{
				Object asset = (Object)Activator.CreateInstance(type);
				asset.name = name;
				return asset;
			}
			return null;
		}

		internal static void Reset()
		{
			loaded.Clear();
		}
	}
}
