/*
 * Decides whether a tutorial overlay graphic catches a pointer raycast. Returning true blocks
 * whatever lies underneath.
 */
using UnityEngine;

namespace MergeWeapons
{
    public class TutorialCanvasRaycastFilter : MonoBehaviour, ICanvasRaycastFilter
    {
        public RectTransform InteractableArea;
        public bool BlockAll = true;

        public bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera)
        {
            if (this.InteractableArea == null)
            {
                return true;
            }

            if (this.BlockAll)
            {
                return true;
            }

            // When BlockAll is off and an area is set, clicks inside the area pass through to the
            // highlighted control.
            return !RectTransformUtility.RectangleContainsScreenPoint(this.InteractableArea, sp, eventCamera);
        }
    }
}
