/*
 * Base component for monster spawners: a MonsterManager is handed in through SetMonsterManager,
 * and each subclass begins spawning in StartSpawn.
 */
using UnityEngine;

namespace MergeWeapons {
    public abstract class IMonsterSpawner : MonoBehaviour
    {
        protected MonsterManager _monsterManager;

        public void SetMonsterManager(MonsterManager monsterManager)
        {
            _monsterManager = monsterManager;
        }

        public abstract void StartSpawn();
    }
}
