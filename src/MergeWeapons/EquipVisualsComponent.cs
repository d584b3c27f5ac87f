using Spine;
using Spine.Unity;
using UnityEngine;

namespace MergeWeapons
{
    /// <summary>
    /// Shows equipped attachments: each goes into one skin of equips, which is set on the skeleton.
    /// </summary>
    public class EquipVisualsComponent : MonoBehaviour
    {
        private Skin _equipsSkin = new Skin("Equips");

        public void Equip(int slotIndex, string attachmentName, Attachment attachment)
        {
            _equipsSkin.SetAttachment(slotIndex, attachmentName, attachment);
            GetComponent<SkeletonRenderer>().Skeleton.SetSkin(_equipsSkin);
        }
    }
}
