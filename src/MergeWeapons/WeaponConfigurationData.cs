/*
 * Asset holding weapon settings: the highest equipment level, the chest weapon prefab and an array
 * of EquipmentConfigInfo entries.
 */
using UnityEngine;
using HardCodeLab.TutorialMaster;

namespace MergeWeapons
{
    [CreateAssetMenu(fileName = "WeaponConfigurationData", menuName = "MergeWeapons/WeaponConfigurationData", order = 1)]
    public class WeaponConfigurationData : ScriptableObject
    {
        public int MaxEquipmentLevel;
        public GameObject chestWeaponPrefab;
        public EquipmentConfigInfo[] EquimentConfigList;
    }
}
