/*
 * Spawns monsters from a pool and tracks the ones alive. CreateAMonster checks the id, clears the
 * field, picks a regular or boss prefab and calls CreateMonsterByPrefab. That method places the
 * pooled instance under the spawn point, links it to this manager, applies the battle speed and
 * stats, starts its walk and records it. A death comes back through MonsterDie, which despawns the
 * monster and raises a die event that Lua handlers can register for. Starting to spawn is handed
 * to the IMonsterSpawner, which receives this manager in Start.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PathologicalGames;
using System;
using com.ootii.Messages;
using LuaFramework;
using Object = System.Object;
using Random = UnityEngine.Random;
using DG.Tweening;
using XLua;

namespace MergeWeapons
{
    [LuaCallCSharp(GenFlag.No)]
    public class MonsterManager : MonoBehaviour
    {
        /// <summary>
        /// CSharpCallLua lets a Lua function be bound to this delegate type.
        /// </summary>
        [CSharpCallLua]
        public delegate void OnMonsterDieHandler();

        public event OnMonsterDieHandler OnMonsterDieEvent;

        public MonsterConfigurationData monsterConfigurationData;
        public IMonsterSpawner MonsterSpawner;
        
        public float spawnDelayTime;
        public Transform spawnPoint;
        public SpawnPool monsterPool;

        /// <summary>
        /// Pooled objects currently on the field. DestroyMonster removes entries as they are
        /// despawned.
        /// </summary>
        private List<GameObject> _currentMonsterList = new List<GameObject>();

        void Awake()
        {
            // If no asset is assigned in the Inspector, the default configuration asset is loaded
            // by path.
            if (monsterConfigurationData == null)
            {
                monsterConfigurationData =
                    (MonsterConfigurationData)BundleMgr.Instance.LoadConfigurationData("Assets/Modular/Games/Monsters/MonsterConfigurationData.asset");
            }
        }

        void Start()
        {
            MonsterSpawner.SetMonsterManager(this);
        }
        
        void Update()
        {
        }

        public void RegisterMonsterDieEvent(OnMonsterDieHandler handler)
        {
            this.OnMonsterDieEvent += handler;
        }

        public void UnRegisterMonsterDieEvent(OnMonsterDieHandler handler)
        {
            this.OnMonsterDieEvent -= handler;
        }

        public void AdjustSpawnDelayTime()
        {
        }

        public int GetMonsterCount()
        {
            return _currentMonsterList.Count;
        }

        public void StartSpawnMonsters()
        {
            MonsterSpawner.StartSpawn();
        }

        public void ClearAllMonster()
        {
            // Runs backwards because DestroyMonster removes entries from this same list. Objects
            // Unity has already destroyed test false and are skipped.
            for (int index = _currentMonsterList.Count - 1; index >= 0; index--)
            {
                var _monster = _currentMonsterList[index];
                if (_monster)
                {
                    DestroyMonster(_monster);
                }
            }

            // Drops any entries that were skipped above.
            _currentMonsterList.Clear();
        }

        [Hotfix(HotfixFlag.Stateless)]
        public Monster CreateAMonster(int monsterId, double monsterHp, double damage, int level, bool isBoss, int seed)
        {
            // Ids are one-based and checked against the regular list: with 5 regular monsters, ids
            // 1 to 5 pass, while 0 and 6 log an error and return null.
            if (monsterId <= 0 || monsterId > monsterConfigurationData.MonsterList.Length)
            {
                Debug.LogError("monster id does not exist, create monster failed.");
                return null;
            }

            // Despawns whatever is on the field first, so after this call the list holds only the
            // new monster.
            ClearAllMonster();

            GameObject monsterPrefab;
            if (isBoss)
            {
                monsterPrefab = monsterConfigurationData.BossMonsterList[monsterId - 1];
            }
            else
            {
                monsterPrefab = monsterConfigurationData.MonsterList[monsterId - 1];
            }

            Monster monster = CreateMonsterByPrefab(monsterPrefab, monsterHp, damage, level, isBoss);
            if (isBoss)
            {
                VFXManager.Instance.PlayBossCommingVfx();
                StartCoroutine(PlayBossComingAudio());
            }

            return monster;
        }

        IEnumerator PlayBossComingAudio()
        {
            // Plays the clip three times, 0.8 s apart, so about 1.6 s passes from the first play
            // to the last.
            for (int counter = 0; counter < 3; counter++)
            {
                AudioMgr.Instance.PlayEfx("Assets/Modular/Main/Res_Default/AudioMain/BossCome.wav");
                yield return new WaitForSeconds(0.8f);
            }
        }

        [Hotfix(HotfixFlag.Stateless)]
        public Monster CreateMonsterByPrefab(GameObject monsterPrefab, double monsterHp, double damage, int level, bool isBoss)
        {
            // The position is set before parenting; assigning Transform.parent keeps the world
            // position.
            Transform monsterTrans = monsterPool.Spawn(monsterPrefab);
            monsterTrans.position = spawnPoint.position;
            monsterTrans.parent = spawnPoint.transform;
            monsterTrans.gameObject.SetActive(true);

            Monster monster = monsterTrans.gameObject.GetComponent<Monster>();
            monster.SetMonsterManager(this);
            monster.SetAnimSpeed(BattleManager.Instance.battleSpeed);
            // The double values are truncated to int, so 12.9 becomes 12. Initialize below repeats
            // Setup with the same values and also sets the boss flag and level.
            monster.Setup((int)monsterHp, (int)damage);
            monster.StartMove();

            ProjectileWeapon projectileWeapon = monster.GetComponent<ProjectileWeapon>();
            if (projectileWeapon != null)
            {
                // Projectiles fired by this monster are drawn from the monster pool.
                projectileWeapon.SetProjectileSpawnPool(monsterPool);
            }

            _currentMonsterList.Add(monsterTrans.gameObject);
            monster.Initialize((int)monsterHp, (int)damage, isBoss, level);
            return monster;
        }

        public void MonsterDie(GameObject monster)
        {
            DestroyMonster(monster);
            // The event is raised after the despawn, so GetMonsterCount already excludes the dead
            // monster.
            if (OnMonsterDieEvent != null)
            {
                OnMonsterDieEvent();
            }
        }

        public void DestroyMonster(GameObject monster)
        {
            monsterPool.Despawn(monster.transform);
            _currentMonsterList.Remove(monster);
        }

        public void DestroyAllMonster()
        {
            // Runs backwards because DestroyMonster removes each entry as it goes.
            for (int index = _currentMonsterList.Count - 1; index >= 0; index--)
            {
                DestroyMonster(_currentMonsterList[index]);
            }
        }
    }
}
