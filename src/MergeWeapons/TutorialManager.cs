/*
 * Connects the TutorialMaster package to the game and to Lua. Awake publishes the instance, gives
 * the package manager this object's prefab loader and activates it. The start, stop and
 * stage-navigation methods forward to TutorialMasterManager.Instance. As a TutorialEventListener,
 * it passes each tutorial and stage callback to the sibling TutorialMasksManager and shows the
 * tutorial UI while a tutorial runs. It also raises exit and close-all-view events that Lua
 * handlers subscribe to through the Register and UnRegister pairs.
 */
using XLua;
using HardCodeLab.TutorialMaster;

namespace MergeWeapons
{
    using UnityEngine;
    using UnityEngine.UI;

    /// <summary>
    /// LuaCallCSharp exposes this type to Lua through xLua. The CSharpCallLua delegates below let
    /// Lua functions serve as handlers.
    /// </summary>
    [LuaCallCSharp(GenFlag.No)]
    [RequireComponent(typeof(TutorialMasksManager))]
    [RequireComponent(typeof(TutorialEventTrigger))]
    public class TutorialManager : MonoBehaviour, TutorialEventListener
    {
        /// <summary>
        /// Set in Awake with no duplicate check, so the last TutorialManager to wake wins.
        /// </summary>
        public static TutorialManager Instance;

        public GameObject TutorialUIContainer;

        protected TutorialMasksManager tutorialMasksManager;

        [CSharpCallLua]
        public delegate void OnCurrentTutorialExit(string tutorialName);
        [CSharpCallLua]
        public delegate void OnCurrentStageExit(string tutorialName,int stageIndex);
        [CSharpCallLua]
        public delegate void OnCloseAllView();

        public event OnCloseAllView OnCloseAllViewEvent;

        public void RegisterCloseAllViewEvent(OnCloseAllView handler)
        {
            this.OnCloseAllViewEvent += handler;
        }

        public void UnRegisterCloseAllViewEvent(OnCloseAllView handler)
        {
            this.OnCloseAllViewEvent -= handler;
        }


        /// <summary>
        /// Must be assigned in the Inspector, because Awake uses it right away.
        /// </summary>
        public TutorialMasterManager tutorialMasterManager;

        public event OnCurrentTutorialExit OnTutorialExitEvent;

        public void RegisterTutorialExitEvent(OnCurrentTutorialExit handler)
        {
            this.OnTutorialExitEvent += handler;
        }

        public void UnRegisterTutorialExitEvent(OnCurrentTutorialExit handler)
        {
            this.OnTutorialExitEvent -= handler;
        }

        public event OnCurrentStageExit OnStageExitEvent;

        public void RegisterStageExitEvent(OnCurrentStageExit handler)
        {
            this.OnStageExitEvent += handler;
        }

        public void UnRegisterStageExitEvent(OnCurrentStageExit handler)
        {
            this.OnStageExitEvent -= handler;
        }

        void Awake() {
            tutorialMasksManager = GetComponent<TutorialMasksManager>();
            Instance = this;
            // The global prefix is needed because MergeWeapons also has a TutorialPrefabLoader
            // type, which would be found first inside this namespace.
            global::TutorialPrefabLoader tutorialPrefabLoader = GetComponent<global::TutorialPrefabLoader>();
            // The loader is set before the manager's object is activated, so it is in place when
            // that object's own Awake and OnEnable run.
            tutorialMasterManager.SetPrefabLoader(tutorialPrefabLoader);
            tutorialMasterManager.gameObject.SetActive(true);
            
        }

        public TutorialManager() {}

        /// <summary>
        /// Reads the package singleton, not the serialized tutorialMasterManager field.
        /// </summary>
        public bool IsPlayering()
        {
            return TutorialMasterManager.Instance.IsPlaying;
        }

        public float GetTutorialProgress()
        {
            return TutorialMasterManager.Instance.TutorialProgress;
        }

        public void StartTutorial(int tutorialId)
        {
            TutorialMasterManager.Instance.StartTutorial(tutorialId);
        }

        public void StartTutorial(int tutorialId, int stageId)
        {
            TutorialMasterManager.Instance.StartTutorial(tutorialId, stageId);
        }

        public void StopTutorial()
        {
            TutorialMasterManager.Instance.StopTutorial();
        }

        public void JumpStage(int stageId)
        {
            TutorialMasterManager.Instance.JumpStage(stageId);
        }

        public void NextStage()
        {
            TutorialMasterManager.Instance.NextStage();
        }

        public void PrevStage()
        {
            TutorialMasterManager.Instance.PrevStage();
        }

        public void OnTutorialEnter(Tutorial tutorial)
        {
            TutorialUIContainer.gameObject.SetActive(true);
            tutorialMasksManager.OnTutorialEnter(tutorial);
        }

        public void OnTutorialPlay(Tutorial tutorial)
        {
            tutorialMasksManager.OnTutorialPlay(tutorial);
        }

        public void OnTutorialExit(Tutorial tutorial)
        {
            // Masks are torn down before the container is hidden and before Lua is notified with
            // the tutorial's name.
            tutorialMasksManager.OnTutorialExit(tutorial);
            TutorialUIContainer.gameObject.SetActive(false);
            if (OnTutorialExitEvent != null)
            {
                OnTutorialExitEvent(tutorial.Name);
            }
        }

        public void OnStageEnter(Stage stage)
        {
            tutorialMasksManager.OnStageEnter(stage);
        }

        public void OnStagePlay(Stage stage)
        {
            tutorialMasksManager.OnStagePlay(stage);
        }

        public void OnStageExit(Stage stage)
        {
            tutorialMasksManager.OnStageExit(stage);
            if (OnStageExitEvent != null)
            {
                // The tutorial name and stage index are read from the package manager at the
                // moment the stage exits.
                OnStageExitEvent(TutorialMasterManager.Instance.ActiveTutorial.Name,
                    TutorialMasterManager.Instance.ActiveStageIndex);
            }
        }

        /// <summary>
        /// The stage argument is ignored; this only raises the close-all-view event.
        /// </summary>
        public void OnStageExitCloseAllView(Stage stage)
        {
            if (OnCloseAllViewEvent != null)
            {
                OnCloseAllViewEvent();
            }
        }
    }

}
