// Stand-in for the engine's Invoke/InvokeRepeating timers.
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Invokes
	{
		sealed class Entry
		{
			internal MonoBehaviour owner;
			internal string methodName;
			internal float due;
			internal float repeat;
		}

		static readonly List<Entry> entries = new List<Entry>();

		internal static void Add(MonoBehaviour owner, string methodName, float time, float repeat)
		{
			Entry e = new Entry();
			e.owner = owner;
			e.methodName = methodName;
			e.due = Time.time + time;
			e.repeat = repeat;
			entries.Add(e);
		}

		internal static void Cancel(MonoBehaviour owner, string methodName)
		{
			entries.RemoveAll(e => ReferenceEquals(e.owner, owner) && (methodName == null || e.methodName == methodName));
		}

		internal static void Process()
		{
			foreach (Entry e in entries.ToArray())
			{
				if (!entries.Contains(e) || e.due > Time.time)
					continue;
				if (e.owner.destroyed)
				{
					entries.Remove(e);
					continue;
				}
				if (e.repeat > 0f)
					e.due += e.repeat;
				else
					entries.Remove(e);
				MethodInfo method = Messages.Find(e.owner.GetType(), e.methodName, 0);
				if (method == null)
					Debug.LogError("Trying to Invoke method: " + e.owner.GetType().Name + "." + e.methodName + " couldn't be called.");
				else
					Messages.Call(e.owner, method, new object[0]);
			}
		}

		internal static void Reset()
		{
			entries.Clear();
		}
	}
}
