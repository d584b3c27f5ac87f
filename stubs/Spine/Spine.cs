// Stand-in for the Spine runtime (Spine, Spine.Unity, Spine.Unity.Modules.AttachmentTools), plain: skeleton
// data (slots and skins of named attachments) read from the skeleton JSON; attachments are remapped onto
// sprites by reference. Nothing is drawn.
using System;
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

namespace Spine
{
    public class Attachment
    {
        public string Name { get; }
        public Attachment(string name) { Name = name; }
        /// <summary>The sprite a remapped copy shows (null for the skeleton's own attachments).</summary>
        public Sprite Sprite { get; internal set; }
    }

    public class Skin
    {
        readonly Dictionary<(int, string), Attachment> m_attachments = new Dictionary<(int, string), Attachment>();
        public string Name { get; }
        public Skin(string name) { Name = name; }
        public void SetAttachment(int slotIndex, string name, Attachment attachment) { m_attachments[(slotIndex, name)] = attachment; }
        public Attachment GetAttachment(int slotIndex, string name) { return m_attachments.TryGetValue((slotIndex, name), out var a) ? a : null; }
    }

    public class SkeletonData
    {
        internal readonly List<string> m_slots = new List<string>();
        internal readonly List<Skin> m_skins = new List<Skin>();
        public int FindSlotIndex(string slotName) { return m_slots.IndexOf(slotName); }
        public Skin FindSkin(string skinName) { return m_skins.Find(s => s.Name == skinName); }
    }

    /// <summary>A skeleton of the data, showing the skin set on it.</summary>
    public class Skeleton
    {
        public SkeletonData Data { get; }
        public Skin Skin { get; private set; }
        public Skeleton(SkeletonData data) { Data = data; }
        public void SetSkin(Skin skin) { Skin = skin; }
    }

    public class AtlasRegion
    {
        public string name;
        public Material page;
    }
}

namespace Spine.Unity
{
    /// <summary>Skeleton JSON as Spine exports it: "slots" [{name}], "skins" {skin: {slot: {attachment: {}}}}.</summary>
    public class SkeletonDataAsset : ScriptableObject
    {
        public string skeletonJSON;
        SkeletonData m_data;

        public SkeletonData GetSkeletonData(bool quiet)
        {
            if (m_data != null) return m_data;
            if (string.IsNullOrEmpty(skeletonJSON)) { if (!quiet) Debug.LogError("Skeleton JSON of " + name + " is empty"); return null; }
            var data = new SkeletonData();
            using (var doc = JsonDocument.Parse(skeletonJSON))
            {
                var root = doc.RootElement;
                if (root.TryGetProperty("slots", out var slots))
                    foreach (var s in slots.EnumerateArray()) data.m_slots.Add(s.GetProperty("name").GetString());
                if (root.TryGetProperty("skins", out var skins))
                    foreach (var skinProp in skins.EnumerateObject())
                    {
                        var skin = new Skin(skinProp.Name);
                        foreach (var slot in skinProp.Value.EnumerateObject())
                            foreach (var att in slot.Value.EnumerateObject())
                                skin.SetAttachment(data.FindSlotIndex(slot.Name), att.Name, new Attachment(att.Name));
                        data.m_skins.Add(skin);
                    }
            }
            return m_data = data;
        }
    }

    public class SkeletonRenderer : MonoBehaviour
    {
        public SkeletonDataAsset skeletonDataAsset;
        Skeleton m_skeleton;
        public Skeleton Skeleton { get { return m_skeleton ?? (m_skeleton = new Skeleton(skeletonDataAsset.GetSkeletonData(false))); } }
    }

    /// <summary>A skeleton animated through the Animator beside it.</summary>
    public class SkeletonMecanim : SkeletonRenderer { }

    [AttributeUsage(AttributeTargets.Field)]
    public class SpineSlot : PropertyAttribute
    {
        public SpineSlot(string startsWith = "", string dataField = "", bool containsBoundingBoxes = false, bool includeNone = true, bool fallbackToTextField = false) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SpineSkin : PropertyAttribute
    {
        public SpineSkin(string startsWith = "", string dataField = "", bool includeNone = true, bool fallbackToTextField = false, bool defaultAsEmptyString = false) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SpineAttachment : PropertyAttribute
    {
        public SpineAttachment(bool currentSkinOnly = true, bool returnAttachmentPath = false, bool placeholdersOnly = false, string slotField = "", string dataField = "", string skinField = "", bool includeNone = true, bool fallbackToTextField = false) { }
    }
}

namespace Spine.Unity.Modules.AttachmentTools
{
    public static class AtlasUtilities
    {
        /// <summary>An atlas region over the sprite, on a page drawn with the material.</summary>
        public static AtlasRegion ToAtlasRegion(this Sprite s, Material material)
        {
            return new AtlasRegion { name = s.name, page = material };
        }

        /// <summary>A copy of the attachment that shows the sprite instead of its own region.</summary>
        public static Attachment GetRemappedClone(this Attachment o, Sprite sprite, Material sourceMaterial, bool premultiplyAlpha = true, bool cloneMeshAsLinked = true, bool useOriginalRegionSize = false)
        {
            return new Attachment(o.Name) { Sprite = sprite };
        }
    }
}
