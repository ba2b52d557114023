/*
 * Hands out and takes back list item views under one parent through a GameObjectsPool, built on
 * first use from the prototype and the items already under the parent.
 */
using UnityEngine;

public class ListItemViewPool<T> where T : Component {
	T prototype;
	Transform parent;

	GameObjectsPool<T> _pool;
	GameObjectsPool<T> pool {
		get {
			// Deferred to first access, so the parent's children, inactive ones included, are
			// deactivated and seeded as they are at that moment.
			if (_pool == null) {
				var children = parent.GetComponentsInChildren<T>(true);
				foreach (var child in children) {
					child.gameObject.SetActive(false);
				}
				_pool = new GameObjectsPool<T>(prototype, children);
			}
			return _pool;
		}
	}


	public ListItemViewPool(T prototype, Transform parent) {
		this.prototype = prototype;
		this.parent = parent;
	}

	public ListItemViewPool(T prototype, GameObject parent) : this(prototype, parent.transform) {
	}


	public T get() {
		T item = pool.Get();
		item.transform.SetParent(parent, false);
		return item;
	}

	public T get(int index) {
		T item = get();
		item.transform.SetSiblingIndex(index);
		return item;
	}

	public void release(T item) {
		pool.Release(item);
	}

	public void releaseActive() {
		// Without the true argument inactive objects are skipped, so only items currently shown
		// are released.
		foreach (T child in parent.GetComponentsInChildren<T>()) {
			pool.Release(child);
		}
	}
}
