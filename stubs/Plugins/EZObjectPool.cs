// Stand-in for the EZ Object Pools asset's EZObjectPool: a pool of inactive copies of a template kept as children.
using System.Collections.Generic;
using UnityEngine;

namespace EZObjectPools
{
    public class EZObjectPool : MonoBehaviour
    {
        public GameObject Template;
        public string PoolName;
        public int PoolSize;
        public bool AutoResize;
        public bool InstantiateOnAwake;
        public bool Shared;

        private readonly List<GameObject> objects = new List<GameObject>();
        private bool instantiated;
        private static readonly Dictionary<string, EZObjectPool> sharedPools = new Dictionary<string, EZObjectPool>();

        public static EZObjectPool CreateObjectPool(GameObject template, string name, int size, bool autoResize, bool instantiateImmediate, bool shared)
        {
            if (shared && sharedPools.TryGetValue(name, out EZObjectPool found) && found != null) return found;
            EZObjectPool pool = new GameObject(name).AddComponent<EZObjectPool>();
            pool.Template = template;
            pool.PoolName = name;
            pool.PoolSize = size;
            pool.AutoResize = autoResize;
            pool.InstantiateOnAwake = instantiateImmediate;
            pool.Shared = shared;
            if (shared) sharedPools[name] = pool;
            if (instantiateImmediate) pool.InstantiatePool();
            return pool;
        }

        void Awake()
        {
            if (InstantiateOnAwake) InstantiatePool();
        }

        void Start()
        {
            InstantiatePool();
        }

        public void InstantiatePool()
        {
            if (instantiated || Template == null) return;
            instantiated = true;
            for (int i = 0; i < PoolSize; i++) AddCopy();
        }

        GameObject AddCopy()
        {
            GameObject g = Instantiate(Template, transform);
            g.SetActive(false);
            objects.Add(g);
            return g;
        }

        public bool TryGetNextObject(Vector3 pos, Quaternion rot, out GameObject obj)
        {
            InstantiatePool();
            objects.RemoveAll(g => g == null);
            obj = objects.Find(g => !g.activeSelf);
            if (obj == null && AutoResize && Template != null) obj = AddCopy();
            if (obj == null) return false;
            obj.transform.position = pos;
            obj.transform.rotation = rot;
            obj.SetActive(true);
            return true;
        }

        public void AllInActive()
        {
            foreach (GameObject g in objects)
            {
                if (g != null) g.SetActive(false);
            }
        }
    }
}
