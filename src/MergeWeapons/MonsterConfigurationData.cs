/*
 * Asset holding the regular and boss monster prefabs. MonsterManager indexes both arrays with the
 * same one-based id.
 */
using UnityEngine;

namespace MergeWeapons
{
    [CreateAssetMenu(fileName = "MonsterConfigurationData", menuName = "MergeWeapons/MonsterConfigurationData", order = 1)]
    public class MonsterConfigurationData : ScriptableObject
    {
        public GameObject[] MonsterList;

        public GameObject[] BossMonsterList;
    }
}
