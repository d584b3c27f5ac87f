/*
 * Serializable entries set in the inspector: a prefab paired with its name for equipment and
 * monsters, and front and back sprites for a battle background.
 */
using UnityEngine;

namespace MergeWeapons
{
    [System.Serializable]
    public struct EquipmentConfigInfo
    {
        public GameObject equipmentPrefab;
        public string name;
    }

    [System.Serializable]
    public struct MonsterConfig
    {
        public GameObject monsterPrefab;
        public string monsterName;
    }

    [System.Serializable]
    public struct BattleBGData
    {
        public Sprite bgFront;
        public Sprite bgBack;
    }
}
