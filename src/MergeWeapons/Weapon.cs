/*
 * Equipment subclass that tags itself "Weapon" after the base Awake runs.
 */
using DG.Tweening;

namespace MergeWeapons
{
    public class Weapon : BaseEquipment
    {
        protected override void Awake()
        {
            base.Awake();
            this.equipmentTag = "Weapon";
        }
    }
}
