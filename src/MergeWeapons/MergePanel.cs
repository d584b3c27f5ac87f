/*
 * Collects the MergeArea components under this panel in Start and returns them by index.
 * GetMergeArea fails if it is called before Start or with an index outside the array.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

namespace MergeWeapons
{
    public class MergePanel : MonoBehaviour
    {
        private MergeArea[] _mergeAreaList;
        public Image AnimWeaponOne;
        public Image AnimWeaponTwo;

        private void Awake()
        {
        }

        private void Start()
        {
            _mergeAreaList = gameObject.GetComponentsInChildren<MergeArea>();
        }
    
        public MergeArea GetMergeArea(int index)
        {
            return _mergeAreaList[index];
        }
    }
}
