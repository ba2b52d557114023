// Stand-in for the engine's object bookkeeping: Awake/OnEnable/Start/OnDisable/OnDestroy in Unity's order, and deferred Destroy.
using System.Collections.Generic;

namespace UnityEngine
{
	internal static class Lifecycle
	{
		internal static bool creatingAsset;
		internal static bool deferAwake;
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<Object> destroyQueue = new List<Object>();

		internal static void Register(GameObject go)
		{
			objects.Add(go);
		}

		internal static GameObject[] AllGameObjects()
		{
			return objects.ToArray();
		}

		internal static MonoBehaviour[] Behaviours()
		{
			return behaviours.ToArray();
		}

		internal static void Awaken(Component component)
		{
			MonoBehaviour mb = component as MonoBehaviour;
			if (mb == null || mb.destroyed)
				return;
			if (!mb.awakened)
			{
				mb.awakened = true;
				behaviours.Add(mb);
				Messages.Send(mb, "Awake");
			}
			if (!mb.destroyed && !mb.live && mb.enabled && mb.go.activeInHierarchy)
			{
				mb.live = true;
				Messages.Send(mb, "OnEnable");
			}
		}

		internal static void Activate(GameObject go)
		{
			if (deferAwake)
				return;
			foreach (Component c in go.components.ToArray())
			{
				if (!go.activeInHierarchy)
					return;
				Awaken(c);
			}
			foreach (Transform child in go.transform.children.ToArray())
			{
				if (child.gameObject.activeSelf && go.activeInHierarchy)
					Activate(child.gameObject);
			}
		}

		internal static void Deactivate(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
				Disable(c as MonoBehaviour);
			foreach (Transform child in go.transform.children.ToArray())
				Deactivate(child.gameObject);
		}

		static void Disable(MonoBehaviour mb)
		{
			if (mb == null)
				return;
			Coroutines.StopAll(mb);
			if (mb.live)
			{
				mb.live = false;
				Messages.Send(mb, "OnDisable");
			}
		}

		internal static void EnabledChanged(Behaviour behaviour)
		{
			MonoBehaviour mb = behaviour as MonoBehaviour;
			if (mb == null || !mb.awakened || mb.destroyed || !mb.go.activeInHierarchy)
				return;
			if (mb.enabled && !mb.live)
			{
				mb.live = true;
				Messages.Send(mb, "OnEnable");
			}
			else if (!mb.enabled && mb.live)
			{
				mb.live = false;
				Messages.Send(mb, "OnDisable");
			}
		}

		internal static void RunStarts()
		{
			foreach (MonoBehaviour mb in Behaviours())
			{
				if (mb.started || !mb.live || mb.destroyed)
					continue;
				mb.started = true;
				System.Collections.IEnumerator routine = Messages.Send(mb, "Start") as System.Collections.IEnumerator;
				if (routine != null && !mb.destroyed)
					Coroutines.Start(mb, routine);
				if (!mb.destroyed)
					Messages.Send(mb, "OnApplicationPause", false);
			}
		}

		internal static void SendToLive(string message, bool startedOnly)
		{
			foreach (MonoBehaviour mb in Behaviours())
			{
				if (mb.live && !mb.destroyed && (mb.started || !startedOnly))
					Messages.Send(mb, message);
			}
		}

		internal static void SendToActive(string message, params object[] args)
		{
			foreach (MonoBehaviour mb in Behaviours())
			{
				if (!mb.destroyed && mb.go.activeInHierarchy)
					Messages.Send(mb, message, args);
			}
		}

		internal static void QueueDestroy(Object obj)
		{
			if (obj == null || obj.destroyQueued)
				return;
			obj.destroyQueued = true;
			destroyQueue.Add(obj);
		}

		internal static void ProcessDestroyQueue()
		{
			List<Object> due = new List<Object>(destroyQueue);
			destroyQueue.Clear();
			foreach (Object obj in due)
				DestroyNow(obj);
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj == null)
				return;
			GameObject go = obj as GameObject;
			Component component = obj as Component;
			if (go != null)
			{
				Transform parent = go.transform.parentT;
				DestroyTree(go);
				if (parent != null)
					parent.children.Remove(go.transform);
			}
			else if (component is Transform)
				Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
			else if (component != null)
			{
				DestroyComponent(component);
				component.go.components.Remove(component);
			}
			else
				obj.destroyed = true;
		}

		static void DestroyTree(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
				DestroyComponent(c);
			foreach (Transform child in go.transform.children.ToArray())
				DestroyTree(child.gameObject);
			go.destroyed = true;
			objects.Remove(go);
		}

		static void DestroyComponent(Component c)
		{
			if (c.destroyed)
				return;
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null)
			{
				Disable(mb);
				Invokes.Cancel(mb, null);
				if (mb.awakened)
					Messages.Send(mb, "OnDestroy");
				behaviours.Remove(mb);
			}
			c.destroyed = true;
		}

		internal static void Reset()
		{
			foreach (GameObject go in AllGameObjects())
			{
				if (!go.destroyed && go.transform.parentT == null)
					DestroyNow(go);
			}
			objects.Clear();
			behaviours.Clear();
			destroyQueue.Clear();
			creatingAsset = false;
		}
	}
}
