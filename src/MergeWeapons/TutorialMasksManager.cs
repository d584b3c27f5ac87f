/*
 * Shows and hides two highlight masks from handlers that take TutorialMaster Stage and Tutorial
 * objects. OnStagePlay activates one mask, points it at the stage's highlighted RectTransform and
 * hides the other. OnStageExit clears the target of any active mask but leaves it visible.
 * OnTutorialExit hides both. Both mask fields must be assigned, because each handler with a body
 * touches both of them.
 */
using HardCodeLab.TutorialMaster;
using UnityEngine;

namespace MergeWeapons
{
    public class TutorialMasksManager : MonoBehaviour
    {
        public RectangleTutorialMask RectangleTutorialMask;
        public CircleTutorialMask CircleTutorialMask;
        public void OnStageEnter(Stage stage)
        {
        }

        /// <summary>
        /// Only the first highlighter of a stage drives the mask. Its IsCircle setting picks the
        /// circle or rectangle mask, the other is hidden, and the stage trigger delay goes to Init.
        /// </summary>
        public void OnStagePlay(Stage stage)
        {
            HighlightModuleConfig highlightModuleConfig = null;
            if (stage.Modules.Highlighters.Count > 0)
            {
                highlightModuleConfig = stage.Modules.Highlighters[0];
            }

            if (highlightModuleConfig != null)
            {
                if (highlightModuleConfig.Settings.IsCircle)
                {
                    this.CircleTutorialMask.gameObject.SetActive(true);
                    this.CircleTutorialMask.Init(highlightModuleConfig.Module.RectTransform, stage.Trigger.TriggerActivationDelay);
                    this.RectangleTutorialMask.gameObject.SetActive(false);
                }
                else
                {
                    this.RectangleTutorialMask.gameObject.SetActive(true);
                    this.RectangleTutorialMask.Init(highlightModuleConfig.Module.RectTransform, stage.Trigger.TriggerActivationDelay);
                    this.CircleTutorialMask.gameObject.SetActive(false);
                }
            }
            else
            {
                // A stage without highlighters still shows the rectangle mask, with no target and
                // a zero delay passed to Init.
                this.RectangleTutorialMask.gameObject.SetActive(true);
                this.RectangleTutorialMask.Init(null, 0);
                this.CircleTutorialMask.gameObject.SetActive(false);
            }
        }

        public void OnStageExit(Stage stage)
        {
            // Only active masks are reset here. A hidden mask keeps its last target until its next
            // Init.
            if (this.RectangleTutorialMask.gameObject.activeInHierarchy)
            {
                this.RectangleTutorialMask.Init(null, 0);
            }

            if (this.CircleTutorialMask.gameObject.activeInHierarchy)
            {
                this.CircleTutorialMask.Init(null, 0);
            }
        }

        public void OnTutorialPlay(Tutorial tutorial)
        {
        }

        public void OnTutorialEnter(Tutorial tutorial)
        {
        }

        public void OnTutorialExit(Tutorial tutorial)
        {
            this.RectangleTutorialMask.gameObject.SetActive(false);
            this.CircleTutorialMask.gameObject.SetActive(false);
        }
    }
}
