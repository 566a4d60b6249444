// Stand-in for the PoolManager object-pooling library (namespace PathologicalGames): named pools
// that reuse despawned instances of prefabs, with only the members the game's scripts use.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    public static class PoolManager
    {
        public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();

        private sealed class DelayedDespawn
        {
            public SpawnPool pool;
            public Transform instance;
            public float dueTime;
        }

        private static readonly List<DelayedDespawn> delayed = new List<DelayedDespawn>();

        static PoolManager()
        {
            UnityHost.Ticked += Tick;
            UnityHost.Resetting += () =>
            {
                delayed.Clear();
                Pools.Clear();
            };
        }

        internal static void ScheduleDespawn(SpawnPool pool, Transform instance, float seconds)
        {
            delayed.Add(new DelayedDespawn { pool = pool, instance = instance, dueTime = Time.time + seconds });
        }

        internal static void CancelDelayedDespawn(Transform instance)
        {
            delayed.RemoveAll(d => ReferenceEquals(d.instance, instance));
        }

        private static void Tick()
        {
            if (delayed.Count == 0) return;
            DelayedDespawn[] current = delayed.ToArray();
            foreach (DelayedDespawn d in current)
            {
                if (Time.time < d.dueTime || !delayed.Contains(d)) continue;
                delayed.Remove(d);
                try
                {
                    if (d.pool.IsSpawned(d.instance)) d.pool.Despawn(d.instance);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    UnityHost.Exceptions.Add(e);
                }
            }
        }
    }

    /// <summary>All pools by name.</summary>
    public class SpawnPoolsDict
    {
        private readonly Dictionary<string, SpawnPool> pools = new Dictionary<string, SpawnPool>();

        public SpawnPool this[string poolName]
        {
            get
            {
                SpawnPool pool;
                if (!pools.TryGetValue(poolName, out pool))
                    throw new KeyNotFoundException("No pool named '" + poolName + "'.");
                return pool;
            }
        }

        /// <summary>Host side: makes a pool with its own root GameObject named after it.</summary>
        public SpawnPool Create(string poolName)
        {
            var root = new GameObject(poolName);
            SpawnPool pool = root.AddComponent<SpawnPool>();
            pool.poolName = poolName;
            pools[poolName] = pool;
            return pool;
        }

        internal void Clear()
        {
            pools.Clear();
        }
    }

    /// <summary>Registered prefabs of a pool by name.</summary>
    public class PrefabsDict
    {
        private readonly Dictionary<string, Transform> prefabs = new Dictionary<string, Transform>();

        public Transform this[string prefabName]
        {
            get
            {
                Transform prefab;
                if (!prefabs.TryGetValue(prefabName, out prefab))
                    throw new KeyNotFoundException("No prefab named '" + prefabName + "' in the pool.");
                return prefab;
            }
        }

        internal void Add(string prefabName, Transform prefab)
        {
            prefabs[prefabName] = prefab;
        }
    }

    /// <summary>One pool: its GameObject is the parent of despawned instances.</summary>
    public class SpawnPool : MonoBehaviour
    {
        public string poolName = "";

        public readonly PrefabsDict prefabs = new PrefabsDict();

        // Instances made from each prefab.
        private readonly Dictionary<Transform, List<Transform>> despawnedByPrefab = new Dictionary<Transform, List<Transform>>();
        private readonly Dictionary<Transform, Transform> prefabOfSpawned = new Dictionary<Transform, Transform>();

        /// <summary>The pool's root transform.</summary>
        public Transform group
        {
            get { return transform; }
        }

        /// <summary>Host side: registers a prefab under its name.</summary>
        public void AddPrefab(Transform prefab)
        {
            prefabs.Add(prefab.name, prefab);
            if (!despawnedByPrefab.ContainsKey(prefab)) despawnedByPrefab[prefab] = new List<Transform>();
        }

        /// <summary>Host side: registers a prefab under its name.</summary>
        public void AddPrefab(GameObject prefab)
        {
            AddPrefab(prefab.transform);
        }

        public Transform Spawn(Transform prefab, Transform parent)
        {
            return Spawn(prefab, prefab.position, prefab.rotation, parent);
        }

        public Transform Spawn(Transform prefab, Vector3 pos, Quaternion rot)
        {
            return Spawn(prefab, pos, rot, group);
        }

        /// <summary>Reuses a despawned instance of the prefab, or makes a new one.</summary>
        public Transform Spawn(Transform prefab, Vector3 pos, Quaternion rot, Transform parent)
        {
            List<Transform> despawned;
            if (!despawnedByPrefab.TryGetValue(prefab, out despawned))
            {
                // An unknown prefab gets registered on the fly.
                AddPrefab(prefab);
                despawned = despawnedByPrefab[prefab];
            }

            despawned.RemoveAll(t => t == null);
            Transform instance;
            if (despawned.Count > 0)
            {
                instance = despawned[0];
                despawned.RemoveAt(0);
            }
            else
            {
                instance = Instantiate(prefab, pos, rot);
            }

            instance.SetParent(parent != null ? parent : group, true);
            instance.position = pos;
            instance.rotation = rot;
            prefabOfSpawned[instance] = prefab;
            // Unlike PoolManager, which broadcasts OnSpawned to the instance it spawns, this stub
            // sends the instance no message.
            instance.gameObject.SetActive(true);
            return instance;
        }

        public Transform Spawn(GameObject prefab, Vector3 pos, Quaternion rot)
        {
            return Spawn(prefab.transform, pos, rot);
        }

        public Transform Spawn(GameObject prefab, Vector3 pos, Quaternion rot, Transform parent)
        {
            return Spawn(prefab.transform, pos, rot, parent);
        }

        /// <summary>True for a live instance that this pool spawned and has not despawned.</summary>
        public bool IsSpawned(Transform instance)
        {
            return instance != null && prefabOfSpawned.ContainsKey(instance);
        }

        public void Despawn(Transform instance)
        {
            Transform prefab;
            if (instance == null || !prefabOfSpawned.TryGetValue(instance, out prefab))
            {
                if (!ReferenceEquals(instance, null)) prefabOfSpawned.Remove(instance); // destroyed meanwhile
                Debug.LogError(string.Format("SpawnPool {0}: {1} is not a spawned instance of this pool; not despawned.",
                    poolName, instance == null ? "null" : instance.name));
                return;
            }

            prefabOfSpawned.Remove(instance);
            PoolManager.CancelDelayedDespawn(instance);
            // Unlike PoolManager, which broadcasts OnDespawned to the instance it despawns, this
            // stub sends the instance no message.
            instance.gameObject.SetActive(false);
            instance.SetParent(group, true);
            despawnedByPrefab[prefab].Add(instance);
        }

        /// <summary>Despawns after the given scaled seconds (cancelled if despawned sooner).</summary>
        public void Despawn(Transform instance, float seconds)
        {
            if (!IsSpawned(instance))
            {
                Despawn(instance); // logs the error
                return;
            }
            PoolManager.ScheduleDespawn(this, instance, seconds);
        }
    }
}
