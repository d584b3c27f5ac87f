// Stand-in for the Tutorial Master plug-in (HardCodeLab.TutorialMaster), with what the project's modified copy
// had (TutorialMasterManager.Instance, SetPrefabLoader, IPrefabLoader, HighlightModuleSettings.IsCircle): tutorials
// made of stages; a playing stage shows its highlighters (made from a prefab through the prefab loader) over the
// controls they name; tutorial and stage enter, play and exit events are UnityEvents set in the data.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace HardCodeLab.TutorialMaster
{
    /// <summary>Gives Tutorial Master the prefabs it asks for, by asset path.</summary>
    public interface IPrefabLoader
    {
        GameObject LoadPrefab(string prefabPath);
    }

    [Serializable]
    public class Tutorial
    {
        public string Name;
        public List<Stage> Stages = new List<Stage>();
        public UnityEvent<Tutorial> OnTutorialEnter = new UnityEvent<Tutorial>();
        public UnityEvent<Tutorial> OnTutorialPlay = new UnityEvent<Tutorial>();
        public UnityEvent<Tutorial> OnTutorialExit = new UnityEvent<Tutorial>();
    }

    [Serializable]
    public class Stage
    {
        public string Name;
        public StageModules Modules = new StageModules();
        public StageTrigger Trigger = new StageTrigger();
        public UnityEvent<Stage> OnStageEnter = new UnityEvent<Stage>();
        public UnityEvent<Stage> OnStagePlay = new UnityEvent<Stage>();
        public UnityEvent<Stage> OnStageExit = new UnityEvent<Stage>();
    }

    [Serializable]
    public class StageModules
    {
        public List<HighlightModuleConfig> Highlighters = new List<HighlightModuleConfig>();
    }

    /// <summary>What moves the stage on answers only after TriggerActivationDelay seconds of play.</summary>
    [Serializable]
    public class StageTrigger
    {
        public float TriggerActivationDelay;
    }

    [Serializable]
    public class HighlightModuleSettings
    {
        public bool IsCircle;
    }

    /// <summary>A highlighter: the control it highlights (a scene path as GameObject.Find takes it), its settings,
    /// and, while its stage plays, the module shown over that control.</summary>
    [Serializable]
    public class HighlightModuleConfig
    {
        public string Target;
        public HighlightModuleSettings Settings = new HighlightModuleSettings();
        [NonSerialized] public HighlightModule Module;
    }

    public class HighlightModule : MonoBehaviour
    {
        public RectTransform RectTransform { get { return transform as RectTransform; } }
    }

    public class TutorialMasterManager : MonoBehaviour
    {
        public static TutorialMasterManager Instance;

        public List<Tutorial> Tutorials = new List<Tutorial>();
        /// <summary>Asset path of the highlighter prefab (a RectTransform with a HighlightModule).</summary>
        public string HighlighterPrefab;
        IPrefabLoader m_loader;

        public bool IsPlaying { get; private set; }
        public Tutorial ActiveTutorial { get; private set; }
        public int ActiveStageIndex { get; private set; }
        /// <summary>The share of the last started tutorial's stages passed, 1 once it is finished; a stop keeps it.</summary>
        public float TutorialProgress { get; private set; }

        void Awake() { Instance = this; }

        public void SetPrefabLoader(IPrefabLoader loader) { m_loader = loader; }

        public void StartTutorial(int tutorialId) { StartTutorial(tutorialId, 0); }

        /// <summary>A tutorial or stage number past the lists is ignored.</summary>
        public void StartTutorial(int tutorialId, int stageId)
        {
            if (tutorialId < 0 || tutorialId >= Tutorials.Count || stageId < 0 || stageId >= Tutorials[tutorialId].Stages.Count) return;
            StopTutorial();
            ActiveTutorial = Tutorials[tutorialId];
            IsPlaying = true;
            ActiveTutorial.OnTutorialEnter.Invoke(ActiveTutorial);
            ActiveTutorial.OnTutorialPlay.Invoke(ActiveTutorial);
            EnterStage(stageId);
        }

        public void StopTutorial()
        {
            if (!IsPlaying) return;
            ExitStage();
            IsPlaying = false;
            var tutorial = ActiveTutorial;
            tutorial.OnTutorialExit.Invoke(tutorial);
            ActiveTutorial = null;
        }

        /// <summary>Past the last stage the tutorial is finished.</summary>
        public void NextStage()
        {
            if (!IsPlaying) return;
            if (ActiveStageIndex + 1 < ActiveTutorial.Stages.Count) JumpStage(ActiveStageIndex + 1);
            else { TutorialProgress = 1; StopTutorial(); }
        }

        public void PrevStage()
        {
            if (IsPlaying) JumpStage(ActiveStageIndex - 1);
        }

        /// <summary>Stage numbers outside the active tutorial are ignored.</summary>
        public void JumpStage(int stageId)
        {
            if (!IsPlaying || stageId < 0 || stageId >= ActiveTutorial.Stages.Count) return;
            ExitStage();
            EnterStage(stageId);
        }

        void EnterStage(int index)
        {
            ActiveStageIndex = index;
            TutorialProgress = (float)index / ActiveTutorial.Stages.Count;
            var stage = ActiveTutorial.Stages[index];
            stage.OnStageEnter.Invoke(stage);
            foreach (var config in stage.Modules.Highlighters) config.Module = Show(config.Target);
            stage.OnStagePlay.Invoke(stage);
        }

        void ExitStage()
        {
            var stage = ActiveTutorial.Stages[ActiveStageIndex];
            stage.OnStageExit.Invoke(stage);
            foreach (var config in stage.Modules.Highlighters)
            {
                if (config.Module != null) Destroy(config.Module.gameObject);
                config.Module = null;
            }
        }

        /// <summary>A highlighter laid over the target's rect.</summary>
        HighlightModule Show(string target)
        {
            var module = Instantiate(m_loader.LoadPrefab(HighlighterPrefab), transform).GetComponent<HighlightModule>();
            var control = GameObject.Find(target);
            if (control == null)
            {
                Debug.LogError("Tutorial Master: the highlighted control " + target + " is not in the scene");
                return module;
            }
            var corners = new Vector3[4];
            ((RectTransform)control.transform).GetWorldCorners(corners);
            var rect = module.RectTransform;
            var scale = rect.lossyScale;
            rect.position = (corners[0] + corners[2]) / 2;
            rect.sizeDelta = new Vector2((corners[2].x - corners[0].x) / scale.x, (corners[2].y - corners[0].y) / scale.y);
            return module;
        }
    }
}
