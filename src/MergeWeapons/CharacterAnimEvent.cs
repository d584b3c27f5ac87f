/*
 * Relays animation events from the clips to the CharacterBase on the same object, which the
 * RequireComponent attribute guarantees. Clips call the hit, attack-end and death-end handlers
 * through it.
 */
using UnityEngine;

namespace MergeWeapons
{
    [RequireComponent(typeof(CharacterBase))]
    public class CharacterAnimEvent : MonoBehaviour
    {
        CharacterBase _characterBase;

        void Awake()
        {
            _characterBase = GetComponent<CharacterBase>();

        }

        public void HitAnimEvent()
        {
            _characterBase.OnHitAnim();
        }

        public void AttackEndAnimEvent()
        {
            _characterBase.OnAttackAnimEnd();
        }

        public void DeadAnimEvent()
        {
            _characterBase.OnDeadAnimEnd();
        }
    }
}
