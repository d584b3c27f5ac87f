// Stand-in for PoolManager (PathologicalGames.SpawnPool): instances of prefabs are made on Spawn and kept,
// inactive under the pool, on Despawn, to be handed out again by the next Spawn of the same prefab.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    public class SpawnPool : MonoBehaviour
    {
        readonly Dictionary<Transform, Transform> m_prefabOf = new Dictionary<Transform, Transform>();
        readonly Dictionary<Transform, Stack<Transform>> m_despawned = new Dictionary<Transform, Stack<Transform>>();

        public Transform Spawn(GameObject prefab) { return Spawn(prefab.transform, Vector3.zero, Quaternion.identity, null); }
        public Transform Spawn(GameObject prefab, Transform parent) { return Spawn(prefab.transform, Vector3.zero, Quaternion.identity, parent); }
        public Transform Spawn(Transform prefab, Transform parent) { return Spawn(prefab, Vector3.zero, Quaternion.identity, parent); }
        public Transform Spawn(GameObject prefab, Vector3 pos, Quaternion rot) { return Spawn(prefab.transform, pos, rot, null); }

        /// <summary>An instance at pos and rot under parent (the pool when none), active.</summary>
        public Transform Spawn(Transform prefab, Vector3 pos, Quaternion rot, Transform parent)
        {
            if (parent == null) parent = transform;
            Transform inst;
            if (m_despawned.TryGetValue(prefab, out var stack) && stack.Count > 0)
            {
                inst = stack.Pop();
                inst.SetParent(parent, false);
                inst.position = pos;
                inst.rotation = rot;
                inst.gameObject.SetActive(true);
            }
            else
            {
                inst = Instantiate(prefab, pos, rot, parent);
                inst.name = prefab.name + (m_prefabOf.Count + 1).ToString("000");
                m_prefabOf[inst] = prefab;
                inst.gameObject.SetActive(true);
            }
            return inst;
        }

        /// <summary>Deactivates the instance and keeps it under the pool for reuse.</summary>
        public void Despawn(Transform instance)
        {
            if (!m_prefabOf.TryGetValue(instance, out var prefab))
            {
                Debug.LogError("SpawnPool " + name + ": " + instance.name + " is not an instance of this pool");
                return;
            }
            if (!m_despawned.TryGetValue(prefab, out var stack)) m_despawned[prefab] = stack = new Stack<Transform>();
            if (stack.Contains(instance)) return;
            instance.gameObject.SetActive(false);
            instance.SetParent(transform, false);
            stack.Push(instance);
        }
    }
}
