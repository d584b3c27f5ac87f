using System;
using UnityEngine;

namespace MergeWeapons
{
    /// <summary>
    /// Strikes in close combat: plays the attack clip, lands the hit (attack and hit effects) on the
    /// clip's hit event and completes on its end event, each once per attack.
    /// </summary>
    public class MeleeWeapon : BaseWeapon
    {
        public string attackAnimName = "Attack";

        /// <summary>
        /// Index into VFXManager.vfxS12SwordAttackEffectList, or -1 for no attack effect.
        /// </summary>
        public int attackEfxIndex = -1;

        public override void AttackTarget(Transform targetTransform, Action<Vector3> onHit, Action onComplete)
        {
            bool hit = false, completed = false;
            Action landHit = () =>
            {
                if (hit) return;
                hit = true;
                if (attackEfxIndex >= 0)
                {
                    VFXManager.Instance.PlayAttackEfx(attackEfxIndex, targetTransform.position);
                }
                VFXManager.Instance.PlayHitEfx(targetTransform);
                onHit(targetTransform.position);
            };
            // A clip that ends without a hit event still lands its hit before completing.
            characterBase.PlayAnimAttack(attackAnimName, landHit, () =>
            {
                if (completed) return;
                completed = true;
                landHit();
                onComplete();
            });
        }
    }
}
