/*
 * Implements the tutorial library's prefab loader by passing each path to the BundleMgr singleton.
 */
using HardCodeLab.TutorialMaster;
using UnityEngine;

namespace MergeWeapons
{
    public class TutorialPrefabLoader : MonoBehaviour, IPrefabLoader
    {
        public GameObject LoadPrefab(string prefabPath)
        {
            return BundleMgr.Instance.LoadPrefab(prefabPath);
        }
    }
}
