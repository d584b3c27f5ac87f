/*
 * Looks up the Monster component on its parent object in Awake and keeps it.
 */
using UnityEngine;
using PathologicalGames;

namespace MergeWeapons
{
    public class MonsterAnimEvent : MonoBehaviour
    {
        private Monster _parentMonster;

        void Awake()
        {
            _parentMonster = transform.parent.GetComponent<Monster>();
        }
    }
}
