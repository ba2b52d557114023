// Stand-in for the engine's Instantiate: clones a GameObject tree and copies each component's serialized fields.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	internal static class Cloner
	{
		static readonly Assembly engine = typeof(Object).Assembly;
		static readonly Assembly system = typeof(object).Assembly;

		internal static Object Clone(Object original)
		{
			if (original == null)
				throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject;
			if (source == null && original is Component)
				source = ((Component)original).gameObject;
			if (source == null)
				return CloneAsset(original);

			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject root = CloneTree(source, map);
			root.isAsset = true;
			root.name = source.name + "(Clone)";
			foreach (KeyValuePair<object, object> pair in map)
			{
				if (pair.Key is Component)
					CopyFields(pair.Key, pair.Value, map, 0);
			}
			foreach (object clone in map.Values)
			{
				if (clone is GameObject)
					((GameObject)clone).constructing = false;
			}
			root.isAsset = false;
			if (root.activeInHierarchy)
				Lifecycle.Activate(root);
			return (Object)map[original];
		}

		static Object CloneAsset(Object original)
		{
			Object copy;
			if (original is ScriptableObject)
			{
				copy = (Object)Activator.CreateInstance(original.GetType(), true);
				CopyFields(original, copy, new Dictionary<object, object>(ReferenceEqualityComparer.Instance), 0);
			}
			else
			{
				copy = (Object)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(original, null);
				copy.destroyQueued = false;
			}
			copy.name = original.name + "(Clone)";
			return copy;
		}

		static GameObject CloneTree(GameObject source, Dictionary<object, object> map)
		{
			GameObject go = new GameObject(source.name, false);
			go.constructing = true;
			go.isAsset = false;
			go.tag = source.tag;
			go.layer = source.layer;
			go.active = source.active;
			map[source] = go;
			foreach (Component component in source.components)
			{
				Component copy = (Component)Activator.CreateInstance(component.GetType(), true);
				copy.go = go;
				go.components.Add(copy);
				map[component] = copy;
			}
			foreach (Transform child in source.transform.children)
			{
				GameObject childCopy = CloneTree(child.gameObject, map);
				childCopy.transform.parentT = go.transform;
				go.transform.children.Add(childCopy.transform);
			}
			return go;
		}

		static void CopyFields(object source, object target, Dictionary<object, object> map, int depth)
		{
			for (Type t = source.GetType(); t != null && t != typeof(object) && t != typeof(ValueType); t = t.BaseType)
			{
				bool engineType = t.Assembly == engine;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false))
						continue;
					if (!engineType && !f.IsPublic && !f.IsDefined(typeof(SerializeField), true))
						continue;
					if (!IsSerializable(f.FieldType, true))
						continue;
					f.SetValue(target, CopyValue(f.GetValue(source), map, depth));
				}
			}
		}

		static bool IsList(Type t)
		{
			return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);
		}

		static bool IsSerializable(Type t, bool allowCollection)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string))
				return true;
			if (typeof(Object).IsAssignableFrom(t))
				return true;
			if (t.IsArray)
				return allowCollection && t.GetArrayRank() == 1 && IsSerializable(t.GetElementType(), false);
			if (IsList(t))
				return allowCollection && IsSerializable(t.GetGenericArguments()[0], false);
			if (typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t.IsAbstract || t.IsGenericType || t.Assembly == system)
				return false;
			if (t.IsValueType && t.Assembly == engine)
				return true;
			return t.IsDefined(typeof(SerializableAttribute), false);
		}

		static object CopyValue(object value, Dictionary<object, object> map, int depth)
		{
			// A null plain-class field stays null in the copy, while Unity's serializer does not
			// keep null for such fields and gives a new default instance.
			if (value == null)
				return null;
			if (value is Object)
			{
				object clone;
				return map.TryGetValue(value, out clone) ? clone : value;
			}
			// The copy keeps the value's runtime type, while Unity's serializer writes a plain
			// field as its declared type and drops subclass data.
			Type t = value.GetType();
			if (t.IsPrimitive || t.IsEnum || value is string || (t.IsValueType && t.Assembly == engine))
				return value;
			if (depth > 7)
				return null;
			if (t.IsArray)
			{
				Array source = (Array)value;
				Array copy = Array.CreateInstance(t.GetElementType(), source.Length);
				for (int i = 0; i < source.Length; i++)
					copy.SetValue(CopyValue(source.GetValue(i), map, depth + 1), i);
				return copy;
			}
			if (IsList(t))
			{
				IList copy = (IList)Activator.CreateInstance(t);
				foreach (object item in (IList)value)
					copy.Add(CopyValue(item, map, depth + 1));
				return copy;
			}
			object result = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
				? Activator.CreateInstance(t, true)
				: RuntimeHelpers.GetUninitializedObject(t);
			CopyFields(value, result, map, depth + 1);
			return result;
		}
	}
}
