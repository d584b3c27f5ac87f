/*
 * Picks the battle background sprites for a stage. Every stageToChangeBG stages it advances to the
 * next entry in the configured list, wrapping around at the end. It updates the back renderer and
 * both front renderers only when the index actually changes.
 */
using UnityEngine;

namespace MergeWeapons
{
    public class BackgroundSwitcher : MonoBehaviour
    {
        public BattleBackgroundConfigurationData battleBackgroundConfiguration;
        public SpriteRenderer sprBack;
        public SpriteRenderer sprFront1;
        public SpriteRenderer sprFront2;

        int _currentBGIndex = 0;

        private void Awake()
        {
            if(battleBackgroundConfiguration == null)
            {
                battleBackgroundConfiguration = (BattleBackgroundConfigurationData)BundleMgr.Instance.LoadConfigurationData("Assets/Modular/Main/Res_Default/View/Hall/BattleBgs/BattleBackgroundConfigurationData.asset");
            }
        }

        public void SwtichBG(int currentStage)
        {
            // For example, with stageToChangeBG 5 and 3 entries, stage 12 gives 12 / 5 = 2, and
            // stage 17 gives 3 % 3 = 0.
            int bgIndex = currentStage / battleBackgroundConfiguration.stageToChangeBG;
            bgIndex = bgIndex % battleBackgroundConfiguration.battleBGDataList.Length;
            if (bgIndex == _currentBGIndex)
                return;

            _currentBGIndex = bgIndex;
            sprFront1.sprite = battleBackgroundConfiguration.battleBGDataList[_currentBGIndex].bgFront;
            sprFront2.sprite = battleBackgroundConfiguration.battleBGDataList[_currentBGIndex].bgFront;

            sprBack.sprite = battleBackgroundConfiguration.battleBGDataList[_currentBGIndex].bgBack;
        }
    }
}
