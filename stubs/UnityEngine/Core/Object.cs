// Stand-in for UnityEngine.Object: base of every engine object, with Instantiate, Destroy and Unity's null rules.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		[NonSerialized] internal bool destroyed;
		[NonSerialized] internal bool destroyQueued;
		string objectName = "";

		public string name
		{
			get { return GetName(); }
			set { SetName(value); }
		}

		internal virtual string GetName() { return objectName; }
		internal virtual void SetName(string value) { objectName = value; }

		public static implicit operator bool(Object o)
		{
			return !ReferenceEquals(o, null) && !o.destroyed;
		}

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = ReferenceEquals(a, null) || a.destroyed;
			bool bNull = ReferenceEquals(b, null) || b.destroyed;
			if (aNull || bNull)
				return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object other)
		{
			if (other != null && !(other is Object))
				return false;
			return this == (Object)other;
		}

		public override int GetHashCode()
		{
			return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
		}

		public override string ToString()
		{
			return name + " (" + GetType().FullName + ")";
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)Cloner.Clone(original);
		}

		public static void Destroy(Object obj)
		{
			Lifecycle.QueueDestroy(obj);
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			List<T> result = new List<T>();
			foreach (Object o in FindObjectsOfType(typeof(T)))
				result.Add((T)o);
			return result.ToArray();
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> result = new List<Object>();
			foreach (GameObject go in Lifecycle.AllGameObjects())
			{
				if (!go.activeInHierarchy)
					continue;
				if (type.IsInstanceOfType(go))
					result.Add(go);
				foreach (Component c in go.components)
				{
					if (!c.destroyed && type.IsInstanceOfType(c))
						result.Add(c);
				}
			}
			return result.ToArray();
		}
	}
}
