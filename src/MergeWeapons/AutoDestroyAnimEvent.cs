/*
 * Target for an animation event that removes its object when a clip signals. It despawns through
 * the assigned pool if one was set, and otherwise destroys the object outright.
 */
using PathologicalGames;
using UnityEngine;

namespace MergeWeapons
{
    public class AutoDestroyAnimEvent : MonoBehaviour
    {
        SpawnPool _spawnPool;

        public void SetSpawnPool(SpawnPool pool)
        {
            _spawnPool = pool;
        }

        public void OnAnimAutoDestroy()
        {
            if (_spawnPool)
            {
                _spawnPool.Despawn(transform);
            }
            else
            {
                Object.Destroy(gameObject);
            }
        }
    }
}
