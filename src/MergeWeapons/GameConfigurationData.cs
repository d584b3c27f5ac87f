/*
 * An asset, created from the editor's asset menu, holding monster configs, the highest equipment
 * level and per-level equipment configs.
 */
using UnityEngine;

namespace MergeWeapons
{
	[CreateAssetMenu(fileName = "GameConfigurationData", menuName = "MergeWeapons/GameConfigurationData", order = 1)]
	public class GameConfigurationData : ScriptableObject
	{
		public MonsterConfig[] MonsterConfigList;

		public int MaxEquipmentLevel;

		public EquipmentConfigInfo[] EquimentConfigList;
	}
}
