/*
 * Extends CharacterBattle for the hero. Initialize and UpdateHeroProperty pass hp and damage to
 * the base class and store the critical chance and the damage reduction, both in thousandths, that
 * the GetDamage and ReduceDamage overrides apply. The weapon level sets both the level label and
 * the equipped sprite; levels above EquipmentManager's MaxEquipmentLevel count as artifacts.
 * StartRunning and StopRunning switch the state, the animation and a footstep-sound coroutine,
 * which also plays when a stage-failed message arrives while the hero is enabled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using com.ootii.Messages;

namespace MergeWeapons {
    [RequireComponent(typeof(CharacterEquipSwitcher))]
    public class HeroCharacterController : CharacterBattle
    {
        public Animator PlayerAnimator;

        public CharacterEquipSwitcher characterEquipSwitcher;

        public Text LevelText;

        public float AttackSpeed = 1;

        public int WeaponLevel
        {
            get
            {
                return _weaponLevel;
            }
        }

        /// <summary>
        /// Holds -1 until Initialize runs.
        /// </summary>
        private int _weaponLevel = -1;

        private int _critical;

        private int _reduceDamage;

        /// <summary>
        /// Unlike UpdateHeroProperty, it always refreshes the label and reloads the sprite. The
        /// weapon level is stored after Setup and before both, since they read it.
        /// </summary>
        public void Initialize(int hp, int damage, int weaponLevel, int critical, int reduceDamage)
        {
            _critical = critical;
            _reduceDamage = reduceDamage;
            Setup(hp, damage);
            _weaponLevel = weaponLevel;

            UpdateLevelText();
            SwitchEquip();
        }
        /// <summary>
        /// Shows level + 1, and any level above the max shows max + 2. With MaxEquipmentLevel 20,
        /// levels 0 to 20 show 1 to 21 and every artifact level shows 22.
        /// </summary>
        protected void UpdateLevelText()
        {
            int displayIndex = _weaponLevel;

            if (_weaponLevel > Singleton<EquipmentManager>.Instance.MaxEquipmentLevel)
            {
                displayIndex = (Singleton<EquipmentManager>.Instance.MaxEquipmentLevel + 1);
            }

            LevelText.text = (displayIndex + 1).ToString();
        }

        /// <summary>
        /// The sprite and label are refreshed only when the weapon level changes.
        /// </summary>
        public void UpdateHeroProperty(int hp, int damage, int weaponLevel, int critical, int reduceDamage)
        {
            _critical = critical;
            _reduceDamage = reduceDamage;
            UpdateProperty(hp, damage);

            if (_weaponLevel != weaponLevel)
            {
                _weaponLevel = weaponLevel;
                UpdateLevelText();

                SwitchEquip();
            }
        }

        /// <summary>
        /// Changes only the critical chance and damage reduction; hp, damage and weapon level stay
        /// as they are.
        /// </summary>
        public void UpdateHeroBuffer(int critical, int reduceDamage)
        {
            _critical = critical;
            _reduceDamage = reduceDamage;
        }

        /// <summary>
        /// Normal levels map to a 1-based weapon sprite, and above the max the artifact index
        /// counts from 1. With max 20, level 5 loads weapon 6 and level 21 loads artifact 1.
        /// </summary>
        private void SwitchEquip()
        {
            string spritePath = "Assets/Modular/Games/Weapons/Normal/Res/Weapons_" + (_weaponLevel + 1) + ".png";
            if (_weaponLevel > Singleton<EquipmentManager>.Instance.MaxEquipmentLevel)
            {
                spritePath = "Assets/Modular/Games/Weapons/Artifact/Res/Artifact_" + (_weaponLevel - Singleton<EquipmentManager>.Instance.MaxEquipmentLevel) + ".png";
            }

            Sprite newSprite = BundleMgr.Instance.LoadSprite(spritePath);
            characterEquipSwitcher.Equip(newSprite);
        }

        void OnEnable()
        {
            // The listener exists only while the component is enabled and is removed again in
            // OnDisable.
            MessageDispatcher.AddListener(GameMessages.EVENT_STAGE_FAILED, OnStageFailed);
        }

        void OnDisable()
        {
            MessageDispatcher.RemoveListener(GameMessages.EVENT_STAGE_FAILED, OnStageFailed);
        }

        public void OnStageFailed(IMessage rMessage)
        {
            // Plays the run sound at least once on stage failure, because the loop body runs
            // before its state check; a loop already playing is ended first.
            StopCoroutine("PlayRunAudio");
            StartCoroutine("PlayRunAudio");
        }

        public bool IsRunning()
        {
            return _state == State.Running;
        }

        public void StartRunning()
        {
            _state = State.Running;

            characterBase.PlayAnimMove();
            // Restarting rather than only starting keeps a single footstep loop when this is
            // called while the hero is already running.
            StopCoroutine("PlayRunAudio");
            StartCoroutine("PlayRunAudio");
        }

        public void StopRunning()
        {
            _state = State.Idle;
            characterBase.PlayAnimIdle();
            // Started by name, so stopping by name ends the running loop before its next sound.
            StopCoroutine("PlayRunAudio");
            _l.time("Hero", "stop running");
        }

        IEnumerator PlayRunAudio()
        {
            // Waits 0.3 s before each footstep sound, so the first one plays 0.3 s after the
            // start.
            do
            {
                yield return new WaitForSeconds(0.3f);
                AudioMgr.Instance.PlayEfx("Assets/Modular/Main/Res_Default/AudioMain/Player_run.wav", 0f);
            } while (_state == State.Running);
        }

        protected override int GetDamage(ref bool bCritical)
        {
            // A value at or below 0 never crits and makes no random draw. Otherwise a
            // BattleRandomInt(0, 1000) draw at or below _critical crits and doubles the damage, so
            // _critical acts as a chance in thousandths; with 150, a draw of 120 crits.
            if (_critical <= 0)
            {
                bCritical = false;
                return _damage;
            }

            if (Singleton<BattleManager>.Instance.BattleRandomInt(0, 1000) <= _critical)
            {
                bCritical = true;
                return _damage * 2;
            }
            else
            {
                bCritical = false;
                return _damage;
            }
        }

        protected override int ReduceDamage(int damage)
        {
            // _reduceDamage is counted in thousandths. For example, 250 turns 100 damage into 75,
            // and the result is truncated toward zero.
            return (int)(damage - damage * (_reduceDamage / 1000.0));
        }
    }
}
