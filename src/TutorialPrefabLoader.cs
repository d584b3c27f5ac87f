/*
 * Implements the tutorial package's IPrefabLoader by loading a prefab through BundleMgr and
 * returning a new instance of it.
 */
using UnityEngine;
using HardCodeLab.TutorialMaster;

public class TutorialPrefabLoader : MergeWeapons.TutorialPrefabLoader, IPrefabLoader
{
    public GameObject Load(string prefabName) {
        GameObject prefab = BundleMgr.Instance.LoadPrefab(prefabName);
        return Instantiate(prefab);
    }

	void Start () {	
	}
	
	void Update () {	
	}
}
