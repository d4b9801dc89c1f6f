/*
 * Keeps one instance alive across scenes that, on Awake, indexes every EZObjectPool found on its
 * children by PoolName and then serves pooled objects by that name. The static helpers return
 * false, with a null object, when no instance exists or the name is unknown. AllDisable forwards
 * to each indexed pool.
 */
using System.Collections.Generic;
using UnityEngine;
using EZObjectPools;

public class ObjectPoolManager : MonoBehaviour
{
    public Dictionary<string, EZObjectPool> objectPoolTable;
    private static ObjectPoolManager sInstance;
    public static ObjectPoolManager Instance
    {
        get
        {
            return sInstance;
        }
        private set { }
    }

    public static bool ContainsKeyTable(string name)
    {
        if (Instance != null)
        {
            return Instance.objectPoolTable.ContainsKey(name);
        }

        return false;
    }

    public static bool TryGetNextObject(string name, Vector3 pos, Quaternion rot, out GameObject obj)
    {
        if (ContainsKeyTable(name))
        {
            return Instance.objectPoolTable[name].TryGetNextObject(pos, rot, out obj);
        }
        obj = null;
        return false;
    }

    private void Awake()
    {
        if (sInstance == null)
        {
            sInstance = this;
            objectPoolTable = new Dictionary<string, EZObjectPool>();
            EZObjectPool[] ezObjectPool = GetComponentsInChildren<EZObjectPool>();
            for (int i = 0; i < ezObjectPool.Length; i++)
            {
                // Dictionary.Add throws ArgumentException if two child pools share a PoolName,
                // which stops Awake before DontDestroyOnLoad runs.
                objectPoolTable.Add(ezObjectPool[i].PoolName, ezObjectPool[i]);
            }
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    public void AllDisable()
    {
        foreach (KeyValuePair<string, EZObjectPool> obj in objectPoolTable)
        {
            obj.Value.AllInActive();
        }
    }
}
