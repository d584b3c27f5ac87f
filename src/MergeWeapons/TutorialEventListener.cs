/*
 * Receives enter, play and exit notifications from the tutorial library, both for a whole Tutorial
 * and for each of its Stage objects.
 */
using UnityEngine;

namespace MergeWeapons
{
    public interface TutorialEventListener {

        void OnTutorialEnter(HardCodeLab.TutorialMaster.Tutorial tutorial);

        void OnTutorialPlay(HardCodeLab.TutorialMaster.Tutorial tutorial);

        void OnTutorialExit(HardCodeLab.TutorialMaster.Tutorial tutorial);

        void OnStageEnter(HardCodeLab.TutorialMaster.Stage stage);

        void OnStagePlay(HardCodeLab.TutorialMaster.Stage stage);

        void OnStageExit(HardCodeLab.TutorialMaster.Stage stage);

    }
}
