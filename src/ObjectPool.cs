using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps pools of copies of a prefab; a copy is handed out while its Poolable says it is free.
/// </summary>
public class ObjectPool : MonoBehaviour
{
    public static ObjectPool instance;

    private List<Poolable[]> m_Pools = new List<Poolable[]>();

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Makes count inactive copies of the prefab at path and returns the new pool's index.
    /// </summary>
    public int CreatePool(string path, int count)
    {
        GameObject prefab = Resources.Load(path) as GameObject;
        Poolable[] pool = new Poolable[count];
        for (int i = 0; i < count; i++)
        {
            GameObject copy = Instantiate(prefab);
            // Inactive is what marks a pooled object free.
            copy.SetActive(false);
            pool[i] = copy.GetComponent<Poolable>();
        }

        m_Pools.Add(pool);
        return m_Pools.Count - 1;
    }

    /// <summary>
    /// The first free object of the pool, or null when all are in use.
    /// </summary>
    public Poolable GetObject(int index)
    {
        foreach (Poolable item in m_Pools[index])
        {
            if (item.IsAvailable())
            {
                return item;
            }
        }

        return null;
    }
}
