/*
 * Pools components of one type under a parent object. On first access the pool is filled with
 * every existing child component, inactive ones included, each deactivated. get reuses the oldest
 * pooled item or clones the prototype, then parents and activates it, while release deactivates an
 * item and queues it.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class ComponentsPool<T> : MonoBehaviour where T : Component
{
    private List<T> _pool;
    private List<T> pool
    {
        get
        {
            // Seeding happens lazily, so children already under parent are deactivated at the
            // first get or release call and not earlier.
            if(_pool == null)
            {
                _pool = new List<T>(20);
                T[] allComponents = parent.GetComponentsInChildren<T>(true);
                foreach(T component in allComponents)
                {
                    release(component);
                }
            }
            return _pool; 
        }
    }
    
    public T prototype;
    public Transform parent;
    
    public T get()
    {
        T ret;
        int count = pool.Count;
        if(count > 0)
        {
            // Items are taken from the front, so the first released item is the first reused.
            ret = pool[0];
            pool.RemoveAt(0);
        }
        else
        {
            ret = Instantiate(prototype);
        }
        
        ret.transform.SetParent(parent, false);
        ret.gameObject.SetActive(true);
        return ret;
    }
    
    public void release(T toRelease)
    {
        // Releasing an item that is already pooled does nothing, so double release cannot queue it
        // twice.
        if(pool.Contains(toRelease)) return;
        // Grows capacity in steps of 20 rather than letting the list double.
        if(pool.Capacity < pool.Count + 1) pool.Capacity += 20;
        toRelease.gameObject.SetActive(false);
        pool.Add(toRelease);
    }
}
