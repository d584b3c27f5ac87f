using UnityEngine;

namespace MergeWeapons
{
    /// <summary>
    /// Battle backgrounds in the order they appear; the next one comes every stageToChangeBG stages.
    /// </summary>
    [CreateAssetMenu(fileName = "BattleBackgroundConfigurationData", menuName = "MergeWeapons/BattleBackgroundConfigurationData", order = 1)]
    public class BattleBackgroundConfigurationData : ScriptableObject
    {
        public int stageToChangeBG;
        public BattleBGData[] battleBGDataList;
    }
}
