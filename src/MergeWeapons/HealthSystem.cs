using System;

namespace MergeWeapons
{
    /// <summary>
    /// Hit points of one fighter. Setting the maximum fills health; health never drops below zero and
    /// every change raises OnHealthChanged.
    /// </summary>
    public class HealthSystem
    {
        public event EventHandler OnHealthChanged;

        private int _hpMax;
        private int _hp;

        public HealthSystem(int hpMax)
        {
            _hpMax = hpMax;
            _hp = hpMax;
        }

        public void SetHPMax(int hpMax)
        {
            _hpMax = hpMax;
            _hp = hpMax;
            OnHealthChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Remaining health from 0 to 1; 0 while the maximum is 0.
        /// </summary>
        public float GetHealthPercent()
        {
            return _hpMax > 0 ? (float)_hp / _hpMax : 0f;
        }

        public void Damage(int damageAmount)
        {
            _hp = Math.Max(0, _hp - damageAmount);
            OnHealthChanged?.Invoke(this, EventArgs.Empty);
        }

        public bool IsDead()
        {
            return _hp <= 0;
        }

        public void Relive()
        {
            _hp = _hpMax;
            OnHealthChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
