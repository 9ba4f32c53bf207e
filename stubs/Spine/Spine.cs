// Stand-in for the Spine skeletal-animation runtime: tracks that play named animations of a
// placeholder length (a track whose non-looping animation has ended clears, so the state reads
// "<none>"), and the skeleton's colour, flip, skins, slots and attachments as plain data that the
// prefab builders fill.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Spine
{
    public class Attachment
    {
        public string Name { get; private set; }
        public Attachment(string name) { Name = name; }
    }

    public class SlotData
    {
        public string name;
        public string attachmentName;
        public string AttachmentName { get { return attachmentName; } }
        public SlotData(string name, string attachmentName) { this.name = name; this.attachmentName = attachmentName; }
    }

    public class Slot
    {
        public SlotData data;
        public SlotData Data { get { return data; } }
        public Attachment Attachment { get; set; }
        public Slot(SlotData data) { this.data = data; }
    }

    public class Skin
    {
        readonly Dictionary<(int, string), Attachment> attachments = new Dictionary<(int, string), Attachment>();
        public string Name { get; private set; }
        public Skin(string name) { Name = name; }
        public void AddAttachment(int slotIndex, string name, Attachment attachment) { attachments[(slotIndex, name)] = attachment; }
        public Attachment GetAttachment(int slotIndex, string name)
        {
            return attachments.TryGetValue((slotIndex, name), out Attachment a) ? a : null;
        }
        public void FindAttachmentsForSlot(int slotIndex, List<Attachment> found)
        {
            found.AddRange(attachments.Where(kv => kv.Key.Item1 == slotIndex).Select(kv => kv.Value));
        }
    }

    /// <summary>The data a prefab builder gives a skeleton: slots, skins and animation lengths.</summary>
    public class SkeletonData
    {
        public readonly List<SlotData> slots = new List<SlotData>();
        public readonly List<Skin> skins = new List<Skin>();
        /// <summary>Length of each named animation; others last <see cref="defaultDuration"/>.</summary>
        public readonly Dictionary<string, float> durations = new Dictionary<string, float>();
        public float defaultDuration = 1f;

        public Skin FindSkin(string name) { return skins.FirstOrDefault(s => s.Name == name); }
        public int FindSlotIndex(string name) { return slots.FindIndex(s => s.name == name); }
        public float Duration(string animation) { return durations.TryGetValue(animation, out float d) ? d : defaultDuration; }
    }

    public class Skeleton
    {
        public SkeletonData data;
        public SkeletonData Data { get { return data; } }
        public List<Slot> slots;
        public List<Slot> Slots { get { return slots; } }
        public Skin Skin { get; private set; }
        public bool flipX;
        public float r = 1, g = 1, b = 1, a = 1;
        public bool isPlayer;
        readonly Dictionary<string, Attachment> chosen = new Dictionary<string, Attachment>();

        public Skeleton(SkeletonData data)
        {
            this.data = data;
            slots = data.slots.Select(s => new Slot(s)).ToList();
            SetSkin("default");
        }

        public void SetSkin(string skinName)
        {
            Skin skin = data.FindSkin(skinName);
            // An unknown skin name is ignored here, whereas Spine's Skeleton.SetSkin throws an
            // ArgumentException for it.
            if (skin == null) return;
            Skin = skin;
            SetToSetupPose();
        }

        /// <summary>Keeps this attachment on the named slot, through every later setup pose.</summary>
        public void SetAttachmentSkin(string slotName, Attachment attachment)
        {
            chosen[slotName] = attachment;
            int i = data.FindSlotIndex(slotName);
            if (i >= 0) slots[i].Attachment = attachment;
        }

        public void SetToSetupPose()
        {
            for (int i = 0; i < slots.Count; i++)
            {
                SlotData d = slots[i].data;
                slots[i].Attachment = chosen.TryGetValue(d.name, out Attachment c) ? c
                    : d.attachmentName == null ? null
                    : Skin?.GetAttachment(i, d.attachmentName) ?? data.FindSkin("default")?.GetAttachment(i, d.attachmentName);
            }
        }

        /// <summary>
        /// The body is empty: this skeleton has no bones, while Spine's call returns every bone to
        /// its setup pose.
        /// </summary>
        public void SetBonesToSetupPose() { }

        internal Skeleton Copy()
        {
            Skeleton s = new Skeleton(data) { flipX = flipX, r = r, g = g, b = b, a = a, isPlayer = isPlayer, Skin = Skin };
            foreach (var kv in chosen) s.chosen[kv.Key] = kv.Value;
            for (int i = 0; i < slots.Count; i++) s.slots[i].Attachment = slots[i].Attachment;
            return s;
        }
    }

    public class TrackEntry
    {
        public string Animation { get; internal set; }
        public bool loop;
        public float time;
        public float timeScale = 1;
        internal float duration;
    }

    public class AnimationState
    {
        readonly SkeletonData data;
        readonly List<TrackEntry> tracks = new List<TrackEntry>();
        public float TimeScale { get; set; } = 1;

        public AnimationState(SkeletonData data) { this.data = data; }

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            // Any name plays here, lasting its durations entry or defaultDuration, whereas Spine's
            // SetAnimation throws for a name the skeleton data lacks.
            TrackEntry entry = new TrackEntry { Animation = animationName, loop = loop, duration = data.Duration(animationName) };
            while (tracks.Count <= trackIndex) tracks.Add(null);
            tracks[trackIndex] = entry;
            return entry;
        }

        public TrackEntry GetCurrent(int trackIndex) { return trackIndex < tracks.Count ? tracks[trackIndex] : null; }

        /// <summary>Advances every track; a non-looping animation that has ended clears its track.</summary>
        public void Update(float delta)
        {
            for (int i = 0; i < tracks.Count; i++)
            {
                TrackEntry e = tracks[i];
                if (e == null) continue;
                e.time += delta * TimeScale * e.timeScale;
                if (!e.loop && e.time >= e.duration) tracks[i] = null;
            }
        }

        public override string ToString()
        {
            string names = string.Join(", ", tracks.Where(t => t != null).Select(t => t.Animation));
            return names.Length == 0 ? "<none>" : names;
        }
    }
}

namespace Spine.Unity
{
    /// <summary>Holds the skeleton that a SkeletonAnimation plays.</summary>
    [RequireComponent(typeof(MeshRenderer))]
    public class SkeletonRenderer : MonoBehaviour
    {
        public Skeleton skeleton { get; private set; }

        internal override void OnAdded() { Initialize(new SkeletonData()); }

        /// <summary>The prefab builder's skeleton data: slots, skins, animation lengths.</summary>
        public virtual void Initialize(SkeletonData data) { skeleton = new Skeleton(data); }

        internal override void CopyStateTo(Component clone, System.Func<object, object> remap)
        {
            SkeletonRenderer r = (SkeletonRenderer)clone;
            r.Initialize(skeleton.data);
            r.skeleton = skeleton.Copy();
        }
    }
}

/// <summary>Plays animations on a skeleton; advances with the frame unless isUpdate is off.</summary>
public class SkeletonAnimation : Spine.Unity.SkeletonRenderer
{
    public Spine.AnimationState state { get; private set; }
    public bool loop;
    public bool isUpdate = true;
    [SerializeField] string animationName;

    public override void Initialize(Spine.SkeletonData data)
    {
        base.Initialize(data);
        state = new Spine.AnimationState(data);
        if (!string.IsNullOrEmpty(animationName)) state.SetAnimation(0, animationName, loop);
    }

    /// <summary>The animation on track 0; setting it starts that animation.</summary>
    public string AnimationName
    {
        get { Spine.TrackEntry e = state.GetCurrent(0); return e == null ? null : e.Animation; }
        // Every value goes to SetAnimation here, null or empty included, whereas spine-unity
        // clears track 0 for a null or empty name.
        set { animationName = value; state.SetAnimation(0, value, loop); }
    }

    public void Update() { Update(Time.deltaTime); }
    /// <summary>
    /// Only track times advance here, whereas spine-unity's update also applies the animations to
    /// the skeleton's bones.
    /// </summary>
    public void Update(float delta) { if (isUpdate) state.Update(delta); }
}
