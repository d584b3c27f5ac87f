/*
 * Runs the turn-based fight between the hero and the current monster, and the hero's spawning,
 * running and revival around that fight. An EVENT_MONSTER_ARRIVE message starts StartBattle, and
 * the hero strikes first. When an attack finishes, its callback starts ChooseNextActiveCharacter,
 * which waits, checks CheckBattleOver and gives the turn to the other side. The private state
 * field is shared by these coroutines and ForceStopBattle: ForceStop is only a request, and the
 * next turn step that sees it resets it to WaitingForMonsterArrive. Results reach Lua through the
 * three events and reach other components through MessageDispatcher messages.
 */
using com.ootii.Messages;
using DG.Tweening;
using MoreMountains.Feedbacks;
using UnityEngine;
using XLua;

namespace MergeWeapons
{
    /// <summary>
    /// LuaCallCSharp exposes this class to Lua through xLua, and members marked Hotfix can have
    /// their bodies replaced from Lua at runtime.
    /// </summary>
    [LuaCallCSharp]
    public class BattleManager : Singleton<BattleManager>
    {
        public Transform characterSpawnPos;

        public PathologicalGames.SpawnPool heroSpawnPool;

        public MMFeedbacks stageFailedFeedback;

        public MMFeedbacks heroSpawndFeedback;

        public HeroCharacterController playerCharacterBattle;

        public Monster enemyCharacterBattle;

        public BackgroundSwitcher backgroundSwitcher;

        /// <summary>
        /// Seconds between the monster's arrival and the hero's first strike; unlike actionDelay,
        /// this delay is not divided by battleSpeed.
        /// </summary>
        public float battleStartDelay = 0.5f;

        /// <summary>
        /// Pause before each later turn, divided by battleSpeed: 0.5 at speed 2 waits 0.25 seconds.
        /// </summary>
        public float actionDelay = 0.5f;

        /// <summary>
        /// Seconds between removing the monster after a failed stage and the ResetBattle call that
        /// StageFailedCoroutine schedules with Invoke.
        /// </summary>
        public float resetBattleTime = 2f;

        /// <summary>
        /// Seconds after the stage-failed effects start before the monster is destroyed.
        /// </summary>
        public float destoryMonsterTime = 1.5f;

        /// <summary>
        /// Seconds HeroStartRunningCoroutine waits before the hero starts running; this wait is not
        /// scaled by battleSpeed.
        /// </summary>
        public float heroRunningWaitTime = 0.5f;

        /// <summary>
        /// Multiplier set by SetBattleSpeed for animation and running speed; it also divides
        /// actionDelay.
        /// </summary>
        public float battleSpeed = 1f;

        /// <summary>
        /// The side that attacked last; ChooseNextActiveCharacter compares it with the hero to
        /// choose who attacks next.
        /// </summary>
        private CharacterBattle activeCharacterBattle;

        /// <summary>
        /// Reseeded by SetBattleSeed, so the same seed gives the same sequence of BattleRandomInt
        /// results.
        /// </summary>
        private Pcg.PcgRandom battleRandom = new Pcg.PcgRandom();

        private int battleSeed;

        /// <summary>
        /// Shared by the turn coroutines and ForceStopBattle; see State for the meaning of each
        /// value.
        /// </summary>
        private State state = State.WaitingForMonsterArrive;

        public event OnMonsterDieHandler OnMonsterDieEvent;

        public event OnHeroDieHandler OnHeroDieEvent;

        public event OnTryRequestMonsterHandler OnTryRequestMonsterEvent;

        private void Awake()
        {
            // The null-conditional call lets either feedback stay unassigned without throwing
            // here.
            heroSpawndFeedback?.Initialization();
            stageFailedFeedback?.Initialization();
        }

        /// <summary>
        /// These Register and Unregister pairs wrap the events so Lua callers can add and remove
        /// handlers; removal needs the same delegate that was added.
        /// </summary>
        public void RegisterMonsterDieEvent(OnMonsterDieHandler handler)
        {
            OnMonsterDieEvent += handler;
        }

        public void UnRegisterMonsterDieEvent(OnMonsterDieHandler handler)
        {
            OnMonsterDieEvent -= handler;
        }

        public void RegisterHeroDieEvent(OnHeroDieHandler handler)
        {
            OnHeroDieEvent += handler;
        }

        public void UnRegisterHeroDieEvent(OnHeroDieHandler handler)
        {
            OnHeroDieEvent -= handler;
        }

        public void RegisterTryeRequestMonsterEvent(OnTryRequestMonsterHandler handler)
        {
            OnTryRequestMonsterEvent += handler;
        }

        public void UnRegisterTryRequestMonsterEvent(OnTryRequestMonsterHandler handler)
        {
            OnTryRequestMonsterEvent -= handler;
        }

        /// <summary>
        /// The listener exists only while the component is enabled, so a disabled manager ignores
        /// monster arrivals.
        /// </summary>
        private void OnEnable()
        {
            MessageDispatcher.AddListener(GameMessages.EVENT_MONSTER_ARRIVE, OnMonsterArrive);
        }

        private void OnDisable()
        {
            MessageDispatcher.RemoveListener(GameMessages.EVENT_MONSTER_ARRIVE, OnMonsterArrive);
        }

        /// <summary>
        /// The message Data must be a Monster, or the cast throws. Setting Battle here is what
        /// makes ForceStopBattle wait for the fight instead of returning at once.
        /// </summary>
        public void OnMonsterArrive(IMessage rMessage)
        {
            enemyCharacterBattle = (Monster)rMessage.Data;
            playerCharacterBattle.StopRunning();
            MessageDispatcher.SendMessage(base.transform.gameObject, GameMessages.EVENT_HERO_STOP_RUNNING, null, 0f);
            state = State.Battle;
            StartCoroutine(StartBattle());
        }

        private System.Collections.IEnumerator StartBattle()
        {
            yield return new WaitForSeconds(battleStartDelay);
            // On a stop request no attack is made, and the state returns to waiting so that
            // WaitForBattleStop can finish.
            if (state == State.ForceStop)
            {
                state = State.WaitingForMonsterArrive;
            }
            else
            {
                SetActiveCharacterBattle(playerCharacterBattle);
                // The callback runs when the attack finishes; the fight continues only through
                // this chain of callbacks.
                playerCharacterBattle.Attack(enemyCharacterBattle, delegate
                {
                    StartCoroutine(ChooseNextActiveCharacter());
                });
            }
        }

        private void SetActiveCharacterBattle(CharacterBattle characterBattle)
        {
            activeCharacterBattle = characterBattle;
        }

        private System.Collections.IEnumerator ChooseNextActiveCharacter()
        {
            // This check runs before the pause, so a stop requested during an attack ends the loop
            // without another wait.
            if (state == State.ForceStop)
            {
                state = State.WaitingForMonsterArrive;
                yield break;
            }
            yield return new WaitForSeconds(actionDelay / battleSpeed);
            // The outcome is checked after the pause, so a killing hit is judged
            // actionDelay/battleSpeed seconds after the attack ends.
            if (CheckBattleOver())
            {
                state = State.WaitingForMonsterArrive;
            }
            else if (activeCharacterBattle == playerCharacterBattle)
            {
                // The hero acted last, so the monster strikes back; in the else branch the hero
                // strikes again.
                SetActiveCharacterBattle(enemyCharacterBattle);
                enemyCharacterBattle.Attack(playerCharacterBattle, delegate
                {
                    StartCoroutine(ChooseNextActiveCharacter());
                });
            }
            else
            {
                SetActiveCharacterBattle(playerCharacterBattle);
                playerCharacterBattle.Attack(enemyCharacterBattle, delegate
                {
                    StartCoroutine(ChooseNextActiveCharacter());
                });
            }
        }

        /// <summary>
        /// Returns true when the fight must end: on a stop request, when the hero dies, or when the
        /// monster dies. Hero death is checked first, so if both are dead only OnHeroDieEvent
        /// fires. Only a monster death moves the hero on.
        /// </summary>
        private bool CheckBattleOver()
        {
            if (state == State.ForceStop)
            {
                state = State.WaitingForMonsterArrive;
                return true;
            }

            if (playerCharacterBattle.IsDead())
            {
                Debug.Log("Enemy Wins!");
                if (OnHeroDieEvent != null)
                {
                    OnHeroDieEvent();
                }
                return true;
            }

            if (enemyCharacterBattle.IsDead())
            {
                Debug.Log("Player Wins!");
                if (OnMonsterDieEvent != null)
                {
                    // Handlers receive the hero's weapon level at the moment of the kill.
                    OnMonsterDieEvent(playerCharacterBattle.WeaponLevel);
                }

                // After a normal monster the hero runs on to the next one. After a boss the hero
                // stays stopped, and other components are told so.
                if (!enemyCharacterBattle.IsBoss)
                {
                    HeroStartRunning();
                }
                else
                {
                    playerCharacterBattle.StopRunning();

                    MessageDispatcher.SendMessage(base.transform.gameObject, GameMessages.EVENT_HERO_STOP_RUNNING, null, 0f);
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Inside a fight this sets ForceStop and calls onBattleStopped after a turn step clears
        /// it, which happens when the current attack finishes or the start delay ends. Outside a
        /// fight the callback runs at once, and the hero is not restarted.
        /// </summary>
        [Hotfix]
        public void ForceStopBattle(System.Action onBattleStopped)
        {
            if (state == State.Battle)
            {
                state = State.ForceStop;
                StartCoroutine(WaitForBattleStop(onBattleStopped));
            }
            else
            {
                onBattleStopped();
            }
        }

        private System.Collections.IEnumerator WaitForBattleStop(System.Action onBattleStopped)
        {
            // Polls once per frame until a turn step resets the state.
            while (state == State.ForceStop)
            {
                yield return null;
            }
            // HeroStartRunning only schedules the run after heroRunningWaitTime, so
            // onBattleStopped, called one frame later, runs before the hero actually starts
            // moving.
            HeroStartRunning();
            yield return null;
            onBattleStopped();
        }

        /// <summary>
        /// Plays the fail effects and removes the monster after destoryMonsterTime. After a further
        /// resetBattleTime it revives the hero through ResetBattle.
        /// </summary>
        [Hotfix]
        public void StageFailed()
        {
            StartCoroutine(StageFailedCoroutine());
        }

        private System.Collections.IEnumerator StageFailedCoroutine()
        {
            stageFailedFeedback.PlayFeedbacks();
            Singleton<VFXManager>.Instance.PlayerStageFailedEfx();
            yield return new WaitForSeconds(destoryMonsterTime);
            if (enemyCharacterBattle)
            {
                enemyCharacterBattle.DestroyMonster();
                enemyCharacterBattle = null;
            }
            // Invoke finds the method by its name string, so renaming ResetBattle breaks this call
            // without a compile error.
            Invoke("ResetBattle", resetBattleTime);
        }

        /// <summary>
        /// Starts the run with no follow-up action; it is used after a normal win and after a
        /// forced stop.
        /// </summary>
        [Hotfix]
        public void HeroStartRunning()
        {
            StartCoroutine(HeroStartRunningCoroutine(delegate
            {
            }));
        }

        /// <summary>
        /// Revives the existing hero object instead of spawning a new one. After the run delay it
        /// asks for a new monster through OnTryRequestMonsterEvent.
        /// </summary>
        [Hotfix]
        public void ResetBattle()
        {
            if (playerCharacterBattle != null)
            {
                playerCharacterBattle.Relive();
                playerCharacterBattle.gameObject.SetActive(true);
                heroSpawndFeedback?.PlayFeedbacks(characterSpawnPos.position, 1f);
                StartCoroutine(HeroStartRunningCoroutine(delegate
                {
                    if (OnTryRequestMonsterEvent != null)
                    {
                        OnTryRequestMonsterEvent();
                    }
                }));
            }
        }

        /// <summary>
        /// Both animation speeds change now, and the running speed is sent as a message. The turn
        /// pause uses the new speed at its next wait.
        /// </summary>
        [Hotfix]
        public void SetBattleSpeed(float speed)
        {
            battleSpeed = speed;
            if (playerCharacterBattle != null)
            {
                playerCharacterBattle.characterBase.SetAnimSpeed(battleSpeed);
                HeroRunningSpeedChangedEvent heroRunningSpeedChangedEvent = default(HeroRunningSpeedChangedEvent);
                heroRunningSpeedChangedEvent.speedMultiple = battleSpeed;
                MessageDispatcher.SendMessage(transform.gameObject, GameMessages.EVENT_HERO_RUNNING_SPEED_CHANGED, heroRunningSpeedChangedEvent, 0f);
            }
            if (enemyCharacterBattle != null)
            {
                enemyCharacterBattle.SetAnimSpeed(battleSpeed);
            }
        }

        /// <summary>
        /// Shared by every run start: waits, starts the hero, announces the current speed multiple,
        /// then calls waitAction, which for spawn and reset requests the next monster.
        /// </summary>
        private System.Collections.IEnumerator HeroStartRunningCoroutine(System.Action waitAction)
        {
            yield return new WaitForSeconds(heroRunningWaitTime);
            playerCharacterBattle.StartRunning();
            HeroStartRunningEvent heroStartRunningEvent = default(HeroStartRunningEvent);
            heroStartRunningEvent.speedMultiple = battleSpeed;
            MessageDispatcher.SendMessage(transform.gameObject, GameMessages.EVENT_HERO_START_RUNNING, heroStartRunningEvent, 0f);
            waitAction();
        }

        /// <summary>
        /// Replaces any current hero with a fresh one from the pool at characterSpawnPos, then
        /// starts it running toward a monster request. hp and damage are truncated to int, so
        /// 1234.9 becomes 1234.
        /// </summary>
        [Hotfix]
        public HeroCharacterController SpawnHero(int heroId, double hp, double damage, int weaponLevel, int critical, int reduceDamage)
        {
            if (playerCharacterBattle != null)
            {
                // Despawn returns the old hero to the pool instead of destroying it.
                heroSpawnPool.Despawn(playerCharacterBattle.transform);
                playerCharacterBattle = null;
            }
            // The prefab is loaded by asset path through the bundle manager on each call.
            Transform heroPrefab = BundleMgr.Instance.LoadPrefab("Assets/Modular/Main/Res_Default/View/Hall/Character/MainCharacter.prefab").transform;
            Transform heroTrans = heroSpawnPool.Spawn(heroPrefab, characterSpawnPos);
            // Zeroing the local offset puts the hero exactly on the spawn point.
            heroTrans.localPosition = Vector3.zero;
            playerCharacterBattle = heroTrans.GetComponent<HeroCharacterController>();
            playerCharacterBattle.Initialize((int)hp, (int)damage, weaponLevel, critical, reduceDamage);
            heroSpawndFeedback?.PlayFeedbacks(characterSpawnPos.position, 1f);
            playerCharacterBattle.characterBase.SetAnimSpeed(battleSpeed);
            StartCoroutine(HeroStartRunningCoroutine(delegate
            {
                if (OnTryRequestMonsterEvent != null)
                {
                    OnTryRequestMonsterEvent();
                }
            }));
            return playerCharacterBattle;
        }

        /// <summary>
        /// Uses the same int truncation as SpawnHero and does nothing when no hero exists.
        /// </summary>
        [Hotfix]
        public void UpdateHeroProperty(double hp, double damage, int weaponLevel, int critical, int reduceDamage)
        {
            if (playerCharacterBattle != null)
            {
                playerCharacterBattle.UpdateHeroProperty((int)hp, (int)damage, weaponLevel, critical, reduceDamage);
            }
        }

        [Hotfix]
        public void UpdateHeroBuffer(int critical, int reduceDamage)
        {
            if (playerCharacterBattle != null)
            {
                playerCharacterBattle.UpdateHeroBuffer(critical, reduceDamage);
            }
        }

        /// <summary>
        /// Returns the hero to the pool and clears the reference, so later methods that check for
        /// null skip the hero.
        /// </summary>
        public void DestroyHero()
        {
            if (playerCharacterBattle != null)
            {
                heroSpawnPool.Despawn(playerCharacterBattle.transform);
                playerCharacterBattle = null;
            }
        }

        public void SwtichBattleBG(int currentStage)
        {
            backgroundSwitcher.SwtichBG(currentStage);
        }

        /// <summary>
        /// Stores the seed and reseeds battleRandom, so BattleRandomInt restarts its sequence from
        /// that seed.
        /// </summary>
        public void SetBattleSeed(int seed)
        {
            battleSeed = seed;
            battleRandom.SetSeed(seed);
        }

        public int BattleRandomInt(int minValue, int maxValue)
        {
            return battleRandom.Next(minValue, maxValue);
        }

        /// <summary>
        /// CSharpCallLua lets xLua build these delegate types from Lua functions, so Lua code can
        /// subscribe to the events.
        /// </summary>
        [CSharpCallLua]
        public delegate void OnHeroDieHandler();

        [CSharpCallLua]
        public delegate void OnMonsterDieHandler(int weaponLevel);

        [CSharpCallLua]
        public delegate void OnTryRequestMonsterHandler();

        /// <summary>
        /// Battle is set when a monster arrives, and ForceStop is the request raised by
        /// ForceStopBattle. WaitingForMonsterArrive is the state every finished or stopped fight
        /// returns to.
        /// </summary>
        private enum State
        {
            Initialization,
            WaitingForMonsterArrive,
            Battle,
            ForceStop
        }
    }
}
