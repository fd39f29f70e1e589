// Stand-in for PathologicalGames' PoolManager: named pools that reuse despawned prefab instances.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    public static class PoolManager
    {
        public static readonly Dictionary<string, SpawnPool> Pools = new Dictionary<string, SpawnPool>();
    }

    public class SpawnPool
    {
        readonly Dictionary<string, Func<GameObject>> prefabs;
        readonly List<GameObject> despawned = new List<GameObject>();

        /// <param name="prefabs">Builds an instance of each prefab, named as the prefab.</param>
        public SpawnPool(Dictionary<string, Func<GameObject>> prefabs) { this.prefabs = prefabs; }

        public Transform Spawn(string prefabName)
        {
            var go = despawned.Find(o => o.name == prefabName) ?? Engine.Build(prefabs[prefabName]);
            despawned.Remove(go);
            // Spawned instances are left at the scene root here, whereas PathologicalGames'
            // SpawnPool parents them under the pool's group.
            go.transform.parent = null;
            go.SetActive(true);
            return go.transform;
        }

        public void Despawn(Transform instance)
        {
            instance.gameObject.SetActive(false);
            if (!despawned.Contains(instance.gameObject)) despawned.Add(instance.gameObject);
        }
    }
}
