/*
 * Init sets up two components from one highlighted RectTransform. The raycast filter learns the
 * area and blocks every click until an optional delay coroutine clears BlockAll. The image
 * material receives the area's rectangle, measured in the local space of the object named Canvas.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace MergeWeapons
{
    /// <summary>
    /// A mask with a rectangular hole over the highlighted area: the image's material gets the hole's centre
    /// (_Center) and half extents (_SliderX, _SliderY) in canvas space.
    /// </summary>
    [RequireComponent(typeof(TutorialCanvasRaycastFilter))]
    [RequireComponent(typeof(Image))]
    public class RectangleTutorialMask : ITutorialMask
    {
        public RectTransform InteractableArea;

        private Vector3[] corners = new Vector3[4];

        public override void Init(RectTransform interactableArea, float triggerActivationDelay)
        {
            TutorialCanvasRaycastFilter filter = GetComponent<TutorialCanvasRaycastFilter>();
            Material material = GetComponent<Image>().material;
            InteractableArea = interactableArea;
            filter.InteractableArea = interactableArea;
            // Stops a delay from an earlier Init, so it cannot unblock clicks during the new one.
            StopAllCoroutines();
            filter.BlockAll = interactableArea == null || triggerActivationDelay > 0;
            Vector2 min = Vector2.zero, max = Vector2.zero;
            if (interactableArea != null)
            {
                if (triggerActivationDelay > 0)
                {
                    StartCoroutine(WaitForActivationDelay(filter, triggerActivationDelay));
                }
                // Corners 0 and 2 are bottom-left and top-right.
                Transform canvas = GameObject.Find("Canvas").transform;
                interactableArea.GetWorldCorners(corners);
                min = canvas.InverseTransformPoint(corners[0]);
                max = canvas.InverseTransformPoint(corners[2]);
            }
            // Without an area, the hole is zero-sized at the origin; min (-100,-50) and max
            // (100,50) give centre (0,0) and half extents 100 and 50.
            material.SetVector("_Center", (min + max) / 2);
            material.SetFloat("_SliderX", (max.x - min.x) / 2);
            material.SetFloat("_SliderY", (max.y - min.y) / 2);
        }

        IEnumerator WaitForActivationDelay(TutorialCanvasRaycastFilter filter, float seconds)
        {
            yield return new WaitForSeconds(seconds);
            filter.BlockAll = false;
        }
    }
}
