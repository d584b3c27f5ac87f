/*
 * Runs one fighter's side of a melee exchange, driven by Setup or UpdateProperty, Attack and
 * Damage. Setup and UpdateProperty load max HP and flat damage into a HealthSystem, whose change
 * event refreshes the HPBar. Attack sets a state that Update uses to slide toward the target. On
 * arrival the weapon plays, and its hit callback calls Damage on the target. The fighter then
 * slides back, returns to Idle and calls the caller's completion action. Damage applies
 * ReduceDamage and plays hit effects; the killing hit chains the death animation, a fade and then
 * OnDead, which subclasses override along with GetDamage and ReduceDamage.
 */
using System;
using UnityEngine;

namespace MergeWeapons
{
    [RequireComponent(typeof(HPBar))]
    public class CharacterBattle : MonoBehaviour
    {
        public Transform transBloodLosePosition;
        public MoreMountains.Feedbacks.MMFeedbacks damageFeedback;
        public MoreMountains.Feedbacks.MMFeedbacks deadFeedback;

        public float moveSpeed = 10f;
        public float targetPositionOffset = 1f;
        
        public CharacterBase characterBase;
        
		protected BaseWeapon _weapon;
        protected HealthSystem _healthSystem;
        protected HPBar _hpBar;

        protected int _damage;
        protected enum State
        {
            Idle,
            MoveTo,
            MoveBack,
            Running,
            Busy,
        }
        
        /// <summary>
        /// Update moves the transform only while this is MoveTo or MoveBack.
        /// </summary>
        protected State _state;
        protected Vector3 _moveTargetPosition;
        /// <summary>
        /// Each MoveToPosition call overwrites this, so only one move completion can be pending at
        /// a time.
        /// </summary>
        protected Action _onMoveToComplete;

		protected virtual void Awake()
        {
            _weapon = GetComponent<BaseWeapon>();
            _hpBar = GetComponent<HPBar>();

            _state = State.Idle;
            
            damageFeedback?.Initialization(gameObject);
            deadFeedback?.Initialization(gameObject);
            
            // The zero max HP is a placeholder; Setup or UpdateProperty must set the real maximum
            // before the fighter takes damage.
            _healthSystem = new HealthSystem(0);
            _healthSystem.OnHealthChanged += OnHealthChanged;
        }

		/// <summary>
		/// The base version never reports a critical hit and returns the flat damage from Setup.
		/// </summary>
		protected virtual int GetDamage(ref bool bCritical)
		{
			bCritical = false;
			return _damage;
		}

		protected virtual int ReduceDamage(int damage)
        {
            return damage;
        }

        void Update()
        {
            float stoppingDistance = 0.1f;
            switch (_state)
            {
                default:
                    break;
                case State.MoveTo:
                    // Each frame closes a fixed fraction of the remaining gap, so motion eases
                    // out: with moveSpeed 10 and deltaTime 0.02, 20% of the remaining distance is
                    // covered per frame.
                    transform.position += (_moveTargetPosition - GetPosition()) * moveSpeed *Time.deltaTime;
                    if (Vector3.Distance(GetPosition(), _moveTargetPosition) < stoppingDistance)
                    {                        
                        // The callback from Attack sets _state to Busy, so this fires only once
                        // per approach.
                        _onMoveToComplete();
                    }
                    break;
                case State.MoveBack:
                    transform.position += (_moveTargetPosition - GetPosition()) * moveSpeed *Time.deltaTime;
                    if (Vector3.Distance(GetPosition(), _moveTargetPosition) < stoppingDistance)
                    {
                        // Snapping to the exact start keeps repeated attacks from drifting the
                        // fighter's resting position.
                        transform.position  = _moveTargetPosition;
                       
                        _onMoveToComplete();
                    }
                    break;
            }
        }

        public void Setup(int hpMax, int damage)
        {
            _damage = damage;

            _healthSystem.SetHPMax(hpMax);
            // Init fills the bar instantly, unlike the tweened UpdateHP.
            _hpBar.Init(1);

            characterBase.ResetTintColor();
            characterBase.PlayAnimIdle();

            if (this is HeroCharacterController)
            {
                _l.time("Hero", "setup");
            }
        }
        
        public void UpdateProperty(int hpMax, int damage)
        {
            _damage = damage;
            _healthSystem.SetHPMax(hpMax);
            _hpBar.Init(1);
        }

        private void OnHealthChanged(object sender, EventArgs e)
        {
            _hpBar.UpdateHP(_healthSystem.GetHealthPercent());
        }

        public Vector3 GetPosition() => transform.position;

        public void Damage(CharacterBattle attacker, int damageAmount, bool critical, Vector3 hitPosition)
        {
            // Reduction runs before the dead check and health change, so defence also shrinks the
            // number shown in the blood effect.
            damageAmount = ReduceDamage(damageAmount);
            bool wasDead = _healthSystem.IsDead();
            
            _healthSystem.Damage(damageAmount);

            var direction = (GetPosition() - attacker.GetPosition()).normalized;
            
			VFXManager.Instance.PlayBloodLoseEfx(damageAmount, transBloodLosePosition, critical); 
            damageFeedback?.PlayFeedbacks(hitPosition);

            // Runs only on the hit that kills, so a fighter struck again after dying does not
            // replay the death sequence.
            if (!wasDead && _healthSystem.IsDead())
            {
                _hpBar.Hide();

                deadFeedback?.PlayFeedbacks(transform.position);

                characterBase.PlayAnimDead(() =>
                {
                    characterBase.SetFade(() =>
                    {
                        OnDead();
                        
                        Debug.Log("destory ....");
                    });
                });            
            }
        }
        
        public bool IsDead()
        {
            return _healthSystem.IsDead();
        }
        
        public void Attack(CharacterBattle targetCharacterBattle, Action onAttackComplete)
        {
            // The stop point lies targetPositionOffset short of the target, on the attacker's
            // side: target at (0,0,0), attacker at (5,0,0), offset 1 gives (1,0,0).
            Vector3 targetPosition = targetCharacterBattle.GetPosition() +  (GetPosition() - targetCharacterBattle.GetPosition() ).normalized * targetPositionOffset;
            Vector3 startingPosition = GetPosition();

            // The sort order is raised for the attack and set back to 0 only after the return move
            // finishes.
            characterBase.SetOrderInLayer(1);
            
            MoveToPosition(
                targetPosition,
                true,
                () =>
                {
                    _state = State.Busy;
                        
                    // The first callback receives the hit position and applies damage. The second
                    // callback runs after it and starts the move back.
                    _weapon.AttackTarget(targetCharacterBattle.transform,  (hitPosition) =>
                        {
							var isCritical = false;
                            int damage = GetDamage(ref isCritical);

                            targetCharacterBattle.Damage(this, damage, isCritical, hitPosition);
                        },
                        () =>
                        {
                            //攻击完，就回到自己之前的位置
                            MoveToPosition(
                                startingPosition,
                                false,
                                () =>
                                {
                                    _state = State.Idle;
                                    characterBase.PlayAnimIdle(); 

                                    if (this is HeroCharacterController)
                                    {
                                        _l.time("Hero", "PlayAnimIdle");
                                    }
                                    
                                    characterBase.SetOrderInLayer(0);
                                    onAttackComplete();
                                }
                            );
                        });
                });
        }

        /// <summary>
        /// True selects MoveTo, which leaves the fighter where it stops; false selects MoveBack,
        /// which snaps onto the target point.
        /// </summary>
        private void MoveToPosition(Vector3 moveTargetPosition, bool moveToOrBack, Action onMoveToComplete)
        {
            _moveTargetPosition = moveTargetPosition;
            _onMoveToComplete = onMoveToComplete;
            _state = moveToOrBack ?  State.MoveTo : State.MoveBack;
            characterBase.PlayAnimMove();
        }

        /// <summary>
        /// This shows the bar again each time the object is enabled, undoing the Hide from a death.
        /// </summary>
        void OnEnable()
        {
            _hpBar.Show();       
        }
        
        public void Relive()
        {
            characterBase.PlayAnimIdle();
            characterBase.ResetTintColor();
            _healthSystem.Relive();
            
            // This tweens the bar back to full after Relive.
            _hpBar.UpdateHP(1);
            _hpBar.Show();             
        }

		protected virtual void OnDead()
		{
			//do nothing
		}
	}
}
