/*
 * An IMonsterSpawner whose StartSpawn and Unity callbacks all do nothing.
 */
using UnityEngine;

namespace MergeWeapons
{
    public class ServerMonsterSpawner : IMonsterSpawner
    {
        public override void StartSpawn()
        {
        }

        void Start() { }

        void Update() { }
    }

}
