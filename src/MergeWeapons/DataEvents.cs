/*
 * Event payload structs for the merge-weapons game, each carrying just the data its event needs:
 * merged or upgraded equipment, hits, deaths, boss spawns, hero running speed, stage progress and
 * results, and requests to play audio or spawn a visual effect.
 */
using UnityEngine;

namespace MergeWeapons
{
    public struct MergeEquipmentSuccessEvent
    {
        public BaseEquipment newEquiment;
        /// <summary>
        /// A Vector2, unlike the Vector3 used for effect positions further down.
        /// </summary>
        public Vector2 spawnPosition;
    }

    public struct EquipmentMaxLevelUpdatedEvent
    {
        public BaseEquipment newEquiment;
    }

    public struct MonsterBeHitEvent
    {
        public Monster monster;
    }

    public struct HeroBeHitEvent
    {
        public HeroCharacterController character;
    }

    public struct HeroDieEvent
    {
        public HeroCharacterController character;
    }

    public struct MonsterDieEvent
    {
        public Monster monster;
        public bool killedByPlayer;
    }

    public struct MonsterBossSpawnEvent
    {
        public Monster monster;
        public bool bFinalBoss;
    }

    public struct HeroStartRunningEvent
    {
        public float speedMultiple;
    }

    public struct HeroRunningSpeedChangedEvent
    {
        public float speedMultiple;
    }

    public struct StageInfoUpdatedEvent
    {
        public int chater;
        public int stage;
        /// <summary>
        /// An int, so progress can only be reported in whole-number steps, never fractions.
        /// </summary>
        public int stageCompletePercent;
    }

    public struct StageCompletedEvent
    {
        public int chater;
        public int stage;
    }

    public struct StageFailedEvent
    {
        public int chater;
        public int stage;
    }

    public struct FeedbackPlayAudioEvent
    {
        public float volume;
        public float pitch;
        /// <summary>
        /// Audio is referenced by a string path, while the effect event below carries the
        /// GameObject itself.
        /// </summary>
        public string SfxPath;
    }

    public struct FeedbackInstantiateVfxEvent
    {
        public Vector3 position;
        public GameObject VfxToInstantiate;
        public Vector3 VfxPositionOffset;
    }
}
