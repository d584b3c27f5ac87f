using UnityEngine;

namespace MergeWeapons
{
    /// <summary>
    /// A tutorial mask over the screen that leaves the highlighted area open; despite the I, a component.
    /// </summary>
    public abstract class ITutorialMask : MonoBehaviour
    {
        /// <summary>
        /// Opens the mask over interactableArea (none: closed everywhere); clicks reach the area only after
        /// triggerActivationDelay seconds.
        /// </summary>
        public abstract void Init(RectTransform interactableArea, float triggerActivationDelay);
    }
}
