// Stand-in for the object pool extension methods (Spawn and Recycle): Spawn takes a recycled
// instance of the prefab if one is pooled, else instantiates it; Recycle deactivates an instance
// and pools it for its prefab.
using System.Collections.Generic;
using UnityEngine;

public static class ObjectPool
{
    private static readonly Dictionary<GameObject, List<GameObject>> s_Pooled = new Dictionary<GameObject, List<GameObject>>(ReferenceEqualityComparer.Instance);
    private static readonly Dictionary<GameObject, GameObject> s_Spawned = new Dictionary<GameObject, GameObject>(ReferenceEqualityComparer.Instance);

    public static GameObject Spawn(this GameObject prefab, Vector3 position)
    {
        List<GameObject> pooled;
        if (!s_Pooled.TryGetValue(prefab, out pooled))
        {
            pooled = new List<GameObject>();
            s_Pooled[prefab] = pooled;
        }

        // Instances destroyed while pooled are dropped.
        pooled.RemoveAll(o => o == null);

        GameObject obj;
        if (pooled.Count > 0)
        {
            obj = pooled[pooled.Count - 1];
            pooled.RemoveAt(pooled.Count - 1);
        }
        else
        {
            obj = Object.Instantiate(prefab);
        }

        obj.transform.position = position;
        obj.transform.rotation = Quaternion.identity;
        obj.SetActive(true);
        s_Spawned[obj] = prefab;
        return obj;
    }

    // An object that was not spawned is destroyed.
    public static void Recycle(this GameObject obj)
    {
        GameObject prefab;
        if (!s_Spawned.TryGetValue(obj, out prefab))
        {
            Object.Destroy(obj);
            return;
        }

        s_Spawned.Remove(obj);
        obj.SetActive(false);
        s_Pooled[prefab].Add(obj);
    }
}
