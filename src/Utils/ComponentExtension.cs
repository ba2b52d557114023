/*
 * Extension methods that find components on tagged descendants and that change the layer of, or
 * destroy, child objects. Every tag search goes through taggedChildren and keeps, for each
 * matching child, its component of type T if it has one. The first-child variants take element 0
 * of that full search. The removal helpers act on direct children only.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Utils
{
	/// <summary>
	/// Looks up tagged children and clears children of a component's transform.
	/// </summary>
	public static class ComponentExtension
	{
		public static Transform[] findChildrenWithTag(this Component component, string tag, bool includeInactive = false)
		{
			return findChildrenWithTag<Transform>(component, tag, includeInactive);
		}

		public static T[] findChildrenWithTag<T>(this Component component, string tag, bool includeInactive = false)
		{
			var result = new List<T>();
			foreach (var child in taggedChildren(component, tag, includeInactive))
			{
				var found = child.GetComponent<T>();
				if (found != null)
				{
					result.Add(found);
				}
			}
			return result.ToArray();
		}

		public static Transform findFirstChildWithTag(this Component component, string tag, bool includeInactive = false)
		{
			return findFirstChildWithTag<Transform>(component, tag, includeInactive);
		}

		public static T findFirstChildWithTag<T>(this Component component, string tag, bool includeInactive = false)
		{
			var found = findChildrenWithTag<T>(component, tag, includeInactive);
			// With no match the result is default(T), which is null for a reference type.
			return found.Length > 0 ? found[0] : default(T);
		}

		public static T findFirstChildWithTag<T>(this GameObject gameObject, string tag, bool includeInactive = false)
		{
			return findFirstChildWithTag<T>(gameObject.transform, tag, includeInactive);
		}

		/// <summary>
		/// Unlike the other searches this needs both the tag and the exact object name, and returns
		/// the first child in search order that also has a T.
		/// </summary>
		public static T findChildWithTag<T>(this Component component, string tag, string name, bool includeInactive = false)
		{
			foreach (var child in taggedChildren(component, tag, includeInactive))
			{
				var found = child.GetComponent<T>();
				if (child.name == name && found != null)
				{
					return found;
				}
			}
			return default(T);
		}

		/// <summary>
		/// Moves every child object that has a T to the layer and returns the layers they had, to put back later.
		/// </summary>
		public static List<KeyValuePair<GameObject, int>> setLayerForAllChildGameObjects<T>(this Component component, int layer, bool includeInactive = false)
		{
			var previousLayers = new List<KeyValuePair<GameObject, int>>();
			// GetComponentsInChildren includes the component's own transform, so unlike the tag
			// searches the root object itself is moved too when it has a T.
			foreach (var child in component.GetComponentsInChildren<Transform>(includeInactive))
			{
				if (child.GetComponent<T>() != null)
				{
					previousLayers.Add(new KeyValuePair<GameObject, int>(child.gameObject, child.gameObject.layer));
					child.gameObject.layer = layer;
				}
			}
			return previousLayers;
		}

		public static void removeAllChilds(this Component component)
		{
			// The children are copied to a list first, because detaching a child shifts the
			// indexes of the rest, and a loop over GetChild would skip every other one.
			foreach (var child in children(component))
			{
				// Destroy only takes effect at the end of the frame, so the child is detached
				// first to leave the parent's childCount and child lookups at once.
				child.SetParent(null);
				UnityEngine.Object.Destroy(child.gameObject);
			}
		}

		/// <summary>
		/// Destroys only the direct children that have a T, so other children (prototypes, decorations) stay.
		/// </summary>
		public static void removeAllChilds<T>(this Component component)
		{
			foreach (var child in children(component))
			{
				if (child.GetComponent<T>() != null)
				{
					child.SetParent(null);
					UnityEngine.Object.Destroy(child.gameObject);
				}
			}
		}

		private static List<Transform> taggedChildren(Component component, string tag, bool includeInactive)
		{
			// Inactive descendants count only when includeInactive is set, and the component's own
			// transform is left out even if it bears the tag.
			return new List<Transform>(component.GetComponentsInChildren<Transform>(includeInactive)).FindAll(
				child => child != component.transform && child.gameObject.tag == tag);
		}

		private static List<Transform> children(Component component)
		{
			var transform = component.transform;
			var result = new List<Transform>();
			for (int i = 0; i < transform.childCount; i++)
			{
				result.Add(transform.GetChild(i));
			}
			return result;
		}
	}
}
