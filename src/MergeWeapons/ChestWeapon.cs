/*
 * Click target for a chest weapon: it forwards clicks to the EquipmentManager set through
 * SetEquipmentManager and carries a ParentArea number that starts at -1.
 */
using UnityEngine;

namespace MergeWeapons
{
    public class ChestWeapon : MonoBehaviour
    {
        private EquipmentManager _equipmentManager;

        public int ParentArea
        {
            get { return _parentArea; }
            set { _parentArea = value; }
        }
        private int _parentArea = -1;

        public void SetEquipmentManager(EquipmentManager equipmentManager)
        {
            _equipmentManager = equipmentManager;
        }

        public void OnClickChest()
        {
            // Unity's bool test on the manager is false when it is unassigned or destroyed, and in
            // that case the click is ignored.
            if (!_equipmentManager)
                return;
            _equipmentManager.OnClickChestWeapon(this);
        }

    }
}
