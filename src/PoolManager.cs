/*
 * Keeps a stack of inactive copies for each prefab, so level elements are reused rather than made
 * anew. CreatePool must run for a prefab before Spawn, which pops a copy or instantiates one,
 * records which prefab it came from, places it under the parent and activates it. Recycle looks
 * that record up, deactivates and unparents the copy and pushes it back, and RecycleAll does this
 * for every live copy of one prefab. Both maps are static and nothing here empties them, so they
 * outlast a reload of the scene.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Pools copies of prefabs: Spawn takes an inactive copy (making a new one when the pool is
/// empty) and Recycle hands it back inactive.
/// </summary>
public static class PoolManager
{
    /// <summary>
    /// pooledObjects maps a prefab's GameObject to its idle copies. spawnedObjects maps each live
    /// copy back to its prefab.
    /// </summary>
    static readonly Dictionary<GameObject, List<GameObject>> pooledObjects = new Dictionary<GameObject, List<GameObject>>();
    static readonly Dictionary<GameObject, GameObject> spawnedObjects = new Dictionary<GameObject, GameObject>();

    /// <summary>
    /// Only the first call for a prefab counts; a later call, even with a larger size, adds
    /// nothing.
    /// </summary>
    public static void CreatePool<T>(T prefab, int initialPoolSize) where T : Component
    {
        if (!pooledObjects.ContainsKey(prefab.gameObject))
        {
            var pool = new List<GameObject>();
            pooledObjects.Add(prefab.gameObject, pool);
            for (int i = 0; i < initialPoolSize; i++)
            {
                pool.Add(Object.Instantiate(prefab.gameObject));
            }
        }
    }

    /// <summary>
    /// The position is local to the parent, or the world position when there is none.
    /// </summary>
    public static T Spawn<T>(this T prefab, Transform parent, Vector3 position, Quaternion rotation) where T : Component
    {
        // A prefab with no CreatePool call has no entry here, so the indexer throws
        // KeyNotFoundException.
        var pool = pooledObjects[prefab.gameObject];
        GameObject obj;
        if (pool.Count > 0)
        {
            // The most recently recycled copy is reused first.
            obj = pool[pool.Count - 1];
            pool.RemoveAt(pool.Count - 1);
        }
        else
        {
            obj = Object.Instantiate(prefab.gameObject);
        }
        spawnedObjects.Add(obj, prefab.gameObject);
        obj.transform.parent = parent;
        obj.transform.localPosition = position;
        obj.transform.localRotation = rotation;
        obj.SetActive(true);
        return obj.GetComponent<T>();
    }

    public static T Spawn<T>(T prefab, Transform parent, Vector3 position) where T : Component
    {
        return Spawn(prefab, parent, position, Quaternion.identity);
    }

    public static T Spawn<T>(this T prefab, Vector3 position) where T : Component
    {
        return Spawn(prefab, null, position, Quaternion.identity);
    }

    public static void Recycle<T>(this T obj) where T : Component
    {
        obj.gameObject.Recycle();
    }

    public static void Recycle(this GameObject obj)
    {
        GameObject prefab;
        // An object that was not spawned here, or that was already recycled, is left untouched.
        if (spawnedObjects.TryGetValue(obj, out prefab))
        {
            spawnedObjects.Remove(obj);
            obj.SetActive(false);
            obj.transform.parent = null;
            pooledObjects[prefab].Add(obj);
        }
    }

    public static void RecycleAll<T>(T prefab) where T : Component
    {
        // ToList takes a snapshot, because Recycle removes entries from spawnedObjects while the
        // loop runs.
        foreach (var item in spawnedObjects.Where(pair => pair.Value == prefab.gameObject).ToList())
        {
            item.Key.Recycle();
        }
    }
}
