/*
 * Asset holding a list of tutorial prefabs; it has no behaviour of its own.
 */
using UnityEngine;
using HardCodeLab.TutorialMaster;

namespace MergeWeapons
{
    [CreateAssetMenu(fileName = "TutorialPrefabAssetData", menuName = "MergeWeapons/TutorialPrefabAssetData", order = 1)]
    public class TutorialPrefabAssetData : ScriptableObject
    {
        public GameObject[] PrefabList;
    }
}
