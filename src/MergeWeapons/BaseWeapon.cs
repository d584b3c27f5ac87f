/*
 * Abstract weapon base holding property data and the owning character; subclasses attack a target
 * and report the hit point and completion through callbacks.
 */
using UnityEngine;

namespace MergeWeapons
{
    public abstract class BaseWeapon : MonoBehaviour
    {
        public WeaponProperty weaponProperty;


        public CharacterBase characterBase;

        public abstract void AttackTarget(Transform targetTransform, System.Action<Vector3> onHit, System.Action onComplete);

        protected virtual void Awake()
        {
        }

        protected virtual void SetWeaponProperty(WeaponProperty weaponProperty)
        {
            this.weaponProperty = weaponProperty;
        }
    }
}
