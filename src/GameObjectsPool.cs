/*
 * Reuses Unity components. Get takes the oldest released item, or else instantiates the prototype
 * or a new GameObject with T, and activates it. Release deactivates the item and stores it, and
 * ignores items already in the pool.
 */
using System.Collections.Generic;

using UnityEngine;

public class GameObjectsPool<T> where T : Component {
    private const int POOL_CHUNK_SIZE = 20;
    private T prototype;
    private List<T> pool;

    public GameObjectsPool(IEnumerable<T> source = null) : this(null, source) {}

    public GameObjectsPool(T prototype, IEnumerable<T> source = null) {
        this.prototype = prototype;
        pool = source == null ? new List<T>(POOL_CHUNK_SIZE) : new List<T>(source);
    }

    public T Get() {
        int count = pool.Count;
        T result;
        if (count > 0) {
            result = pool[0];
            pool.RemoveAt(0);
        } else {
            if (prototype != null) {
                result = Object.Instantiate(prototype);
            } else {
                result = new GameObject().AddComponent<T>();
            }
        }
        result.gameObject.SetActive(true);
        return result;
    }

    public void Release(T toRelease) {
        if (pool.Contains(toRelease)) {
            return;
        }
        // Capacity grows in steps of POOL_CHUNK_SIZE instead of List's doubling.
        if (pool.Capacity < pool.Count + 1) {
            pool.Capacity += POOL_CHUNK_SIZE;
        }
        toRelease.gameObject.SetActive(false);
        pool.Add(toRelease);
    }
}
