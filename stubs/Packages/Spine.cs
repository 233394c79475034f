// Stand-in for the Spine runtime types that src/Spine names but does not declare, and for Spine.Unity's
// SkeletonAnimator. A skeleton's data holds named slots with their default attachment; Initialize builds
// the skeleton from the data with the initial skin, so a changed slot attachment shows after it.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Spine
{
    public class ExposedList<T> : List<T> { }
    public class Event { public string name; }
    public class AtlasPage { public string name; public object rendererObject; }
    public class Skin { public string name; public Skin(string name) { this.name = name; } }
    public abstract class Attachment { public string name; }
    public class RegionAttachment : Attachment { }
    public class MeshAttachment : Attachment { }
    public class BoundingBoxAttachment : Attachment { }
    public class PathAttachment : Attachment { }
    public class PointAttachment : Attachment { }
    public class ClippingAttachment : Attachment { }
    public class AnimationState { }

    public class SlotData
    {
        public string name;
        /// <summary>The slot's default attachment (a public field here; an internal one in the real runtime).</summary>
        public string attachmentName;
        public SlotData(string name, string attachmentName) { this.name = name; this.attachmentName = attachmentName; }
    }

    public class SkeletonData
    {
        public List<SlotData> slots = new List<SlotData>();
        public SlotData FindSlot(string slotName) => slots.FirstOrDefault(s => s.name == slotName);
    }

    public class Slot
    {
        public SlotData data;
        public string attachmentName;
    }

    public class Skeleton
    {
        public SkeletonData data;
        public Skin skin;
        public List<Slot> slots;
        public Skeleton(SkeletonData data, string skinName)
        {
            this.data = data;
            skin = new Skin(skinName);
            slots = data.slots.Select(s => new Slot { data = s, attachmentName = s.attachmentName }).ToList();
        }
    }
}

namespace Spine.Unity
{
    public class SkeletonDataAsset : ScriptableObject
    {
        public SkeletonData skeletonData = new SkeletonData();
        public SkeletonData GetSkeletonData(bool quiet) => skeletonData;
    }

    public class MeshGenerator { }

    public class SkeletonRenderer : MonoBehaviour
    {
        public SkeletonDataAsset skeletonDataAsset;
        public string initialSkinName = "default";
        [System.NonSerialized] public Skeleton skeleton;
        public bool valid => skeleton != null;

        /// <summary>Builds the skeleton anew from the data asset with the initial skin.</summary>
        public virtual void Initialize(bool overwrite)
        {
            if (valid && !overwrite) return;
            skeleton = skeletonDataAsset == null ? null : new Skeleton(skeletonDataAsset.GetSkeletonData(false), initialSkinName);
        }
    }

    public class SkeletonAnimator : SkeletonRenderer { }
}
