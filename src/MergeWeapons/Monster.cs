/*
 * A battle character spawned and recycled by MonsterManager. The manager passes itself in,
 * Initialize sets stats and the level label, and StartMove starts the sibling MonsterMove. Death
 * and DestroyMonster both route back to the manager, which despawns the object.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

namespace MergeWeapons
{
    [RequireComponent(typeof(MonsterMove))]
    public class Monster : CharacterBattle
    {
        private MonsterManager _monsterManager;
        public Text LevelText;
        private MonsterMove _monsterMove;

        private bool _isBoss;

        public bool IsBoss
        {
            get { return _isBoss; }
            set { _isBoss = value; }
        }

        /// <summary>
        /// Stays -1 until Initialize sets a level.
        /// </summary>
        int _level = -1;

        public void SetMonsterManager(MonsterManager monsterManager)
        {
            _monsterManager = monsterManager;
        }

        protected override void Awake()
        {
            base.Awake();
            _monsterMove = GetComponent<MonsterMove>();
        }

        public void Initialize(int hp, int damage, bool isBoss, int level)
        {
            Setup(hp, damage);
            _isBoss = isBoss;
            _level = level;
            LevelText.text = _level.ToString();
        }

        public void StartMove()
        {
            _monsterMove.StartMove(this);
        }

        /// <summary>
        /// Death goes through MonsterDie, which also raises the manager's die event. DestroyMonster
        /// despawns without raising it.
        /// </summary>
        protected override void OnDead()
        {
            _monsterManager.MonsterDie(transform.gameObject);
        }

        public void DestroyMonster()
        {
            _monsterManager.DestroyMonster(this.gameObject);
        }

        /// <summary>
        /// One multiplier scales both animation playback and walking speed.
        /// </summary>
        public void SetAnimSpeed(float speedMultiple)
        {
            this.characterBase.SetAnimSpeed(speedMultiple);
            this._monsterMove.AdjustMoveSpeed(speedMultiple);
        }
    }
}
