/*
 * Cuts a circular hole in a full-screen tutorial mask and lets input through only inside it. Init
 * gives the interactable area to the sibling raycast filter and converts the area's corners to
 * canvas coordinates. It then sends the circle centre to the material and sets a starting radius
 * that covers the canvas. Update then eases that radius down to one that encloses the area. Awake
 * caches the material and the filter, so it has to run before Init.
 */
using System.Collections;
using HardCodeLab.TutorialMaster;
using UnityEngine;
using UnityEngine.UI;

namespace MergeWeapons
{
    [RequireComponent(typeof(TutorialCanvasRaycastFilter))]
    [RequireComponent(typeof(Image))]
    public class CircleTutorialMask : ITutorialMask
    {
        public RectTransform InteractableArea;

        private Vector4 center;
        private float radius;

        private Vector3[] corners = new Vector3[4];
        private Material material;
        private float currentRadius;
        private TutorialCanvasRaycastFilter tutorialCanvasRaycastFilter;
        public float shrinkTime = 0.5f;

        void Awake()
        {
            tutorialCanvasRaycastFilter = GetComponent<TutorialCanvasRaycastFilter>();
            Image image = GetComponent<Image>();
            image.material = BundleMgr.Instance.LoadMaterial(
                "Assets/Modular/Main/Res_Default/View/Hall/Materials/CircleTutorialMaskMaterial.mat");
            material = image.material;
        }

        public override void Init(RectTransform interactableArea, float triggerActivationDelay)
        {
            Canvas canvas = GameObject.Find("Canvas").GetComponent<Canvas>();
            InteractableArea = interactableArea;
            tutorialCanvasRaycastFilter.InteractableArea = InteractableArea;
            // Cancels any activation delay still pending from an earlier Init, so it cannot
            // unblock input for the new area.
            StopAllCoroutines();
            if (InteractableArea != null)
            {
                // A delay of zero or less opens the area at once. A positive delay keeps every
                // click blocked until WaitForActivationDelay finishes.
                if (triggerActivationDelay <= 0)
                {
                    tutorialCanvasRaycastFilter.BlockAll = false;
                }
                else
                {
                    tutorialCanvasRaycastFilter.BlockAll = true;
                    StartCoroutine(WaitForActivationDelay(triggerActivationDelay));
                }

                InteractableArea.GetWorldCorners(corners);
                // GetWorldCorners fills bottom-left, top-left, top-right, bottom-right, so corners
                // 0 and 2 form the diagonal. Half of the diagonal gives a circle through all four
                // corners: for a 100 by 100 area the diagonal is about 141.4 and the radius about
                // 70.7.
                radius = Vector2.Distance(WorldToCanvasPos(canvas, corners[0]), WorldToCanvasPos(canvas, corners[2])) / 2;
                // Half the bottom edge (corner 0 to corner 3) gives the centre's x, and half the
                // left edge (corner 0 to corner 1) gives its y.
                var x = corners[0].x + (corners[3].x - corners[0].x) / 2;
                var y = corners[0].y + (corners[1].y - corners[0].y) / 2;
                center = WorldToCanvasPos(canvas, new Vector3(x, y, 0));
                material.SetVector("_Center", new Vector4(center.x, center.y, 0f, 0f));

                RectTransform rectTransform = canvas.transform as RectTransform;
                if (rectTransform != null)
                {
                    rectTransform.GetWorldCorners(corners);
                    // The start radius is the largest distance from the centre to a canvas corner,
                    // so the circle begins over the whole canvas and shrinks in Update.
                    foreach (Vector3 corner in corners)
                    {
                        currentRadius = Mathf.Max(Vector2.Distance(WorldToCanvasPos(canvas, corner), new Vector2(center.x, center.y)), currentRadius);
                    }
                }

                material.SetFloat("_Slider", currentRadius);
            }
            else
            {
                // With no area, every click is blocked and the shader's centre is set back to the
                // origin.
                tutorialCanvasRaycastFilter.BlockAll = true;
                material.SetFloat("_SliderX", 0);
                material.SetFloat("_SliderY", 0);
                material.SetVector("_Center", new Vector4(0, 0, 0, 0));
            }
        }

        IEnumerator WaitForActivationDelay(float seconds)
        {
            yield return new WaitForSeconds(seconds);
            tutorialCanvasRaycastFilter.BlockAll = false;
        }

        float shrinkVelocity = 0;

        private void Update()
        {
            if (InteractableArea != null)
            {
                // shrinkVelocity carries the easing speed from one frame to the next. Once the
                // target is reached, later calls leave the radius unchanged.
                float updateRadius = Mathf.SmoothDamp(currentRadius, radius, ref shrinkVelocity, shrinkTime);

                // Skips the material write once the radius has settled.
                if (!Mathf.Approximately(updateRadius, currentRadius))
                {
                    currentRadius = updateRadius;
                    material.SetFloat("_Slider", currentRadius);
                }
            }
        }

        private Vector2 WorldToCanvasPos(Canvas canvas, Vector3 world)
        {
            Vector2 localPoint;
            RectTransformUtility.ScreenPointToLocalPointInRectangle(canvas.transform as RectTransform,
                world, canvas.GetComponent<Camera>(), out localPoint);

            return localPoint;
        }
    }
}
