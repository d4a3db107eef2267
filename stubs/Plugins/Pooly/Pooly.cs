// Stand-in for Ez Entertainment's Pooly (Ez.Pooly): a per-prefab pool of clones; spawning sends OnSpawned and despawning OnDespawned to the clone's components.
using System.Collections.Generic;
using UnityEngine;

namespace Ez.Pooly
{
    public class Pooly : MonoBehaviour
    {
        static readonly Dictionary<Transform, List<Transform>> spawned = new Dictionary<Transform, List<Transform>>();
        static readonly Dictionary<Transform, Stack<Transform>> despawned = new Dictionary<Transform, Stack<Transform>>();
        static readonly Dictionary<Transform, Transform> prefabOf = new Dictionary<Transform, Transform>();
        static Transform root;

        static Transform Root
        {
            get
            {
                if (root == null)
                {
                    var go = new GameObject("Pooly");
                    go.AddComponent<Pooly>();
                    DontDestroyOnLoad(go);
                    root = go.transform;
                }
                return root;
            }
        }

        public static Transform Spawn(Transform prefab, Vector3 position, Quaternion rotation)
        {
            if (prefab == null) return null;
            if (!despawned.TryGetValue(prefab, out var free)) despawned[prefab] = free = new Stack<Transform>();
            Transform item = null;
            while (free.Count > 0 && item == null) item = free.Pop();
            if (item == null)
            {
                item = Instantiate(prefab, position, rotation);
                item.name = prefab.name;
                prefabOf[item] = prefab;
            }
            else
            {
                item.SetParent(null, false);
                item.position = position;
                item.rotation = rotation;
            }
            if (!spawned.TryGetValue(prefab, out var live)) spawned[prefab] = live = new List<Transform>();
            live.Add(item);
            item.gameObject.SetActive(true);
            item.gameObject.BroadcastMessage("OnSpawned", null, SendMessageOptions.DontRequireReceiver);
            return item;
        }

        public static void Despawn(Transform item)
        {
            if (item == null) return;
            if (!prefabOf.TryGetValue(item, out var prefab)) { Destroy(item.gameObject); return; }
            if (!spawned[prefab].Remove(item)) return;
            item.gameObject.BroadcastMessage("OnDespawned", null, SendMessageOptions.DontRequireReceiver);
            item.gameObject.SetActive(false);
            item.SetParent(Root, false);
            despawned[prefab].Push(item);
        }

        public static void DespawnAllClonesOfPrefab(Transform prefab)
        {
            if (prefab == null || !spawned.TryGetValue(prefab, out var live)) return;
            foreach (var item in live.ToArray())
                if (item == null) live.Remove(item);
                else Despawn(item);
        }
    }
}
