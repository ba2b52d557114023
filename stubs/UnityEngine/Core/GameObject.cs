// Stand-in for UnityEngine.GameObject: a named node holding components, with activation and tags.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		[NonSerialized] internal List<Component> components = new List<Component>();
		[NonSerialized] internal bool isAsset;
		[NonSerialized] internal int sceneHandle;
		[NonSerialized] internal bool constructing;
		[NonSerialized] internal bool active = true;
		/// <summary>
		/// A plain field takes any string, whereas Unity's tag setter throws for a tag that is not
		/// defined.
		/// </summary>
		public string tag = "Untagged";
		/// <summary>
		/// Takes any int, while Unity's layer property reports an error for values outside 0 to 31.
		/// </summary>
		public int layer;

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name) : this(name, true)
		{
		}

		public GameObject(string name, params Type[] components) : this(name, true)
		{
			foreach (Type type in components)
				AddComponent(type);
		}

		internal GameObject(string name, bool withTransform)
		{
			this.name = name;
			isAsset = Lifecycle.creatingAsset;
			sceneHandle = SceneManagement.SceneManager.newObjectsHandle;
			if (withTransform)
			{
				Transform t = new Transform();
				t.go = this;
				components.Add(t);
			}
			Lifecycle.Register(this);
		}

		public Transform transform
		{
			get { return (Transform)components[0]; }
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		public bool activeSelf
		{
			get { return active; }
		}

		public bool activeInHierarchy
		{
			get
			{
				if (!active || destroyed)
					return false;
				Transform parent = transform.parent;
				if (parent == null)
					return !isAsset;
				return parent.gameObject.activeInHierarchy;
			}
		}

		internal bool activeInTree
		{
			get
			{
				if (!active || destroyed)
					return false;
				Transform parent = transform.parent;
				return parent == null || parent.gameObject.activeInTree;
			}
		}

		public void SetActive(bool value)
		{
			if (active == value)
				return;
			bool was = activeInHierarchy;
			active = value;
			bool now = activeInHierarchy;
			if (!was && now)
				Lifecycle.Activate(this);
			else if (was && !now)
				Lifecycle.Deactivate(this);
		}

		/// <summary>
		/// An undefined tag just gives false here, where Unity reports that the tag is not defined.
		/// </summary>
		public bool CompareTag(string tag)
		{
			return this.tag == tag;
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type componentType)
		{
			foreach (object attribute in componentType.GetCustomAttributes(typeof(RequireComponent), true))
			{
				Type required = ((RequireComponent)attribute).m_Type0;
				if (GetComponent(required) == null)
					AddComponent(required);
			}
			if (typeof(Transform).IsAssignableFrom(componentType))
				return transform.GetType() == componentType ? transform : ReplaceTransform(componentType);
			Component component = (Component)Activator.CreateInstance(componentType, true);
			component.go = this;
			components.Add(component);
			if (!constructing && !Lifecycle.deferAwake && activeInHierarchy)
				Lifecycle.Awaken(component);
			return component;
		}

		Transform ReplaceTransform(Type componentType)
		{
			Transform old = transform;
			Transform t = (Transform)Activator.CreateInstance(componentType, true);
			t.go = this;
			t.TakeOver(old);
			components[0] = t;
			old.destroyed = true;
			return t;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components)
			{
				if (c is T)
					return (T)(object)c;
			}
			return default(T);
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
			{
				if (type.IsInstanceOfType(c))
					return c;
			}
			return null;
		}

		public T[] GetComponents<T>()
		{
			List<T> result = new List<T>();
			foreach (Component c in components)
			{
				if (c is T)
					result.Add((T)(object)c);
			}
			return result.ToArray();
		}

		public T GetComponentInChildren<T>()
		{
			return GetComponentInChildren<T>(false);
		}

		public T GetComponentInChildren<T>(bool includeInactive)
		{
			Component c = GetComponentInChildren(typeof(T), includeInactive);
			return c == null ? default(T) : (T)(object)c;
		}

		public Component GetComponentInChildren(Type type)
		{
			return GetComponentInChildren(type, false);
		}

		public Component GetComponentInChildren(Type type, bool includeInactive)
		{
			List<Component> found = new List<Component>();
			CollectInChildren(type, includeInactive, found, true);
			return found.Count > 0 ? found[0] : null;
		}

		public T[] GetComponentsInChildren<T>()
		{
			return GetComponentsInChildren<T>(false);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<Component> found = new List<Component>();
			CollectInChildren(typeof(T), includeInactive, found, false);
			T[] result = new T[found.Count];
			for (int i = 0; i < result.Length; i++)
				result[i] = (T)(object)found[i];
			return result;
		}

		bool CollectInChildren(Type type, bool includeInactive, List<Component> found, bool firstOnly)
		{
			if (!includeInactive && !activeInTree)
				return false;
			foreach (Component c in components)
			{
				if (type.IsInstanceOfType(c))
				{
					found.Add(c);
					if (firstOnly)
						return true;
				}
			}
			foreach (Transform child in transform.children.ToArray())
			{
				if (child.gameObject.CollectInChildren(type, includeInactive, found, firstOnly) && firstOnly)
					return true;
			}
			return false;
		}

		public T GetComponentInParent<T>()
		{
			Component c = GetComponentInParent(typeof(T));
			return c == null ? default(T) : (T)(object)c;
		}

		public Component GetComponentInParent(Type type)
		{
			for (Transform t = transform; t != null; t = t.parent)
			{
				if (!t.gameObject.activeInTree)
					continue;
				Component c = t.gameObject.GetComponent(type);
				if (c != null)
					return c;
			}
			return null;
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			GameObject[] all = FindGameObjectsWithTag(tag);
			return all.Length > 0 ? all[0] : null;
		}

		/// <summary>
		/// An undefined tag gives an empty array here; Unity throws for it.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			List<GameObject> result = new List<GameObject>();
			foreach (GameObject go in Lifecycle.AllGameObjects())
			{
				if (go.tag == tag && go.activeInHierarchy)
					result.Add(go);
			}
			return result.ToArray();
		}

		public static GameObject Find(string name)
		{
			foreach (GameObject go in Lifecycle.AllGameObjects())
			{
				// Only whole names match here, while Unity also reads a name containing '/' as a
				// path through the hierarchy.
				if (go.name == name && go.activeInHierarchy)
					return go;
			}
			return null;
		}
	}
}
