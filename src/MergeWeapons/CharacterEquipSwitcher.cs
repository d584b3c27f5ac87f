/*
 * Puts a sprite on a Spine skeleton as a weapon. Equip looks up the configured slot, clones the
 * template attachment with the sprite's texture region, and passes the result to
 * EquipVisualsComponent. Clones are cached by sprite name, so each name is converted only once.
 */
using Spine;
using Spine.Unity;
using Spine.Unity.Modules.AttachmentTools;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MergeWeapons
{
    /// <summary>
    /// Slot, template skin and template attachment, all chosen by name in the inspector; they set
    /// where an equipped sprite goes and which attachment it copies.
    /// </summary>
    [Serializable]
    public class EquipHook
    {
        [SpineSlot("", "", false, true, false)]
        public string slot;

        [SpineSkin("", "", true, false, false)]
        public string templateSkin;

        [SpineAttachment(true, false, false, "", "", "templateSkin", true, false)]
        public string templateAttachment;
    }

    [RequireComponent(typeof(SkeletonMecanim))]
    [RequireComponent(typeof(EquipVisualsComponent))]
    public class CharacterEquipSwitcher : MonoBehaviour
    {
        private Dictionary<string, Attachment> _cachedAttachments = new Dictionary<string, Attachment>();

        public EquipHook equippableHook;

        public Sprite WeaponSprite;

        public bool applyPMA;

        public bool useOriginalRegionSize;

        private SkeletonMecanim _skeletonAnimation;

        private EquipVisualsComponent _equipVisualsComponent;

        private Material _skeletonMaterial;

        private void Awake()
        {
            _skeletonAnimation = GetComponent<SkeletonMecanim>();
            _equipVisualsComponent = GetComponent<EquipVisualsComponent>();
            // Reading .material gives this renderer its own material instance, which the generated
            // attachments are built against.
            _skeletonMaterial = GetComponent<MeshRenderer>().material;
        }

        private void Start()
        {
            // Only a sprite assigned in the inspector is equipped on start; any other sprite needs
            // an explicit Equip call.
            if (WeaponSprite != null)
            {
                Equip(WeaponSprite);
            }
        }

        private void Update()
        {
        }

        public void Equip(Sprite equipSprite)
        {
            int slotIndex = _skeletonAnimation.skeletonDataAsset.GetSkeletonData(true).FindSlotIndex(equippableHook.slot);
            Attachment equip = GenerateAttachmentFromEquipAsset(equipSprite, slotIndex, equippableHook.templateSkin, equippableHook.templateAttachment);
            _equipVisualsComponent.Equip(slotIndex, equippableHook.templateAttachment, equip);
        }

        private Attachment GenerateAttachmentFromEquipAsset(Sprite equipSprite, int slotIndex, string templateSkinName, string templateAttachmentName)
        {
            // The cache key is the sprite name, so two sprites with the same name reuse the first
            // one's attachment. Changes to applyPMA or useOriginalRegionSize do not affect names
            // already cached.
            _cachedAttachments.TryGetValue(equipSprite.name, out Attachment attachment);
            if (attachment == null)
            {
                Attachment templateAttachment = _skeletonAnimation.skeletonDataAsset.GetSkeletonData(true).FindSkin(templateSkinName).GetAttachment(slotIndex, templateAttachmentName);
                AtlasUtilities.ToAtlasRegion(equipSprite, _skeletonMaterial);
                // The clone keeps the template's placement in the slot but draws the given sprite.
                attachment = templateAttachment.GetRemappedClone(equipSprite, _skeletonMaterial, applyPMA, false, useOriginalRegionSize);
                _cachedAttachments.Add(equipSprite.name, attachment);
            }
            return attachment;
        }
    }
}
