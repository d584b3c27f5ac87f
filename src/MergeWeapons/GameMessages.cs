/*
 * Names for messages sent and listened for through the message dispatcher. Senders and listeners
 * both pass these static strings, so they match on the same text. The names cover monsters, the
 * hero, weapon purchase and merging, equipment level and stage results.
 */
using UnityEngine;

namespace MergeWeapons
{
	public class GameMessages
	{
		public static readonly string EVENT_MONSTER_ARRIVE = "MonsterArrive";

		public static readonly string EVENT_MONSTER_BOSS_SPAWN = "MonsterBossSpawn";

		public static readonly string EVENT_MONSTER_BE_HIT = "MonsterBeHit";

		public static readonly string EVENT_MONSTER_DIE = "MonsterDie";

		public static readonly string EVENT_HERO_STOP_RUNNING = "HeroStopRunning";

		public static readonly string EVENT_HERO_START_RUNNING = "HeroStartRunning";

		public static readonly string EVENT_HERO_RUNNING_SPEED_CHANGED = "HeroRunningSpeedChanged";

		public static readonly string EVENT_HERO_BE_HIT = "HeroBeHit";

		public static readonly string EVENT_HERO_DIE = "HeroDie";

		/// <summary>
		/// Sent by EquipmentManager.CreateNewEquipment when isBuy is true, with the new
		/// BaseEquipment as data.
		/// </summary>
		public static readonly string NEW_WEAPON_BUYED = "NewWeaponBuyed";

		/// <summary>
		/// Sent with null data after a merge animation finishes.
		/// </summary>
		public static readonly string EVENT_MERGE_EQUIPMENT_SUCCES = "MergeEquipmentSuccess";

		public static readonly string EVENT_EQUIPMENT_MAX_LEVEL_UPDATED = "EquipmentMaxLevelUpdated";

		public static readonly string EVENT_STAGE_COMPLETED = "StageCompleted";

		public static readonly string EVENT_STAGE_FAILED = "StageFailed";

		public static readonly string EVENT_STAGE_INFO_UPDATED = "StageInfoUpdated";
	}
}
