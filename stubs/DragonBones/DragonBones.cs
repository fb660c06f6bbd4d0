// Stand-in for the DragonBones runtime: an armature plays placeholder clips, sends their frame events and
// "complete" to its listeners, and keeps the slots and bones the scripts look up. The art is a blank
// placeholder (ArmatureData) that the example gives each prefab.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DragonBones
{
    public delegate void ListenerDelegate<T>(string type, T eventObject);

    public enum AnimationFadeOutMode { SameLayerAndGroup }

    public class EventObject
    {
        public const string FRAME_EVENT = "frameEvent";
        public string name;
    }

    /// <summary>A placeholder clip: its length, its number of plays (0: loops) and its frame events by time.</summary>
    public class AnimationData
    {
        public string name;
        public float duration;
        public int playTimes;
        public List<(float time, string name)> frames = new List<(float, string)>();
    }

    /// <summary>The placeholder art of an armature: its clips, slot names and bones' positions.</summary>
    public class ArmatureData
    {
        public Dictionary<string, AnimationData> animations = new Dictionary<string, AnimationData>();
        public List<string> slots = new List<string>();
        public Dictionary<string, Vector2> bones = new Dictionary<string, Vector2>();
    }

    public class Slot
    {
        /// <summary>
        /// Setting displayIndex here changes nothing shown, unlike a DragonBones slot, which
        /// switches its display.
        /// </summary>
        public int displayIndex;
        public string displayController;
    }

    public class DBTransform { public float x, y; }
    public class Bone { public readonly DBTransform global = new DBTransform(); }

    public class Armature
    {
        readonly Dictionary<string, Slot> slots;
        readonly Dictionary<string, Bone> bones;

        internal Armature(ArmatureData data)
        {
            slots = data.slots.ToDictionary(s => s, s => new Slot());
            bones = data.bones.ToDictionary(b => b.Key, b => new Bone { global = { x = b.Value.x, y = b.Value.y } });
        }

        public Slot GetSlot(string name) => slots.TryGetValue(name, out Slot slot) ? slot : null;
        public Bone GetBone(string name) => bones.TryGetValue(name, out Bone bone) ? bone : null;
    }

    public class Animation
    {
        readonly UnityArmatureComponent owner;
        internal AnimationData clip;
        internal float position;
        internal int played, version;
        public float timeScale = 1;
        public string lastAnimationName { get; private set; }

        internal Animation(UnityArmatureComponent owner) { this.owner = owner; }

        public void Play(string animationName, int playTimes = -1) => FadeIn(animationName, 0, playTimes);

        /// <summary>Starts the clip from its beginning; playTimes -1 keeps the clip's own count.</summary>
        public void FadeIn(string animationName, float fadeInTime = -1, int playTimes = -1, int layer = 0, string group = null,
            AnimationFadeOutMode fadeOutMode = AnimationFadeOutMode.SameLayerAndGroup)
        {
            version++;
            lastAnimationName = animationName;
            if (owner.armatureData == null || !owner.armatureData.animations.TryGetValue(animationName, out AnimationData data))
            {
                clip = null;
                Debug.LogWarningFormat("Non-existent animation. {0} {1}", animationName, owner.gameObject.name);
                return;
            }
            clip = new AnimationData { name = data.name, duration = data.duration, playTimes = playTimes < 0 ? data.playTimes : playTimes, frames = data.frames };
            position = -1;
            played = 0;
        }
    }

    public class UnityArmatureComponent : MonoBehaviour
    {
        public ArmatureData armatureData;
        public int sortingOrder;
        [NonSerialized] Animation animationPart;
        [NonSerialized] Armature armaturePart;
        [NonSerialized] readonly List<(string type, ListenerDelegate<EventObject> listener)> listeners = new List<(string, ListenerDelegate<EventObject>)>();

        public Animation animation => animationPart ??= new Animation(this);
        public Armature armature => armaturePart ??= new Armature(armatureData ?? new ArmatureData());

        public void AddDBEventListener(string type, ListenerDelegate<EventObject> listener) => listeners.Add((type, listener));

        void Send(string type, string name)
        {
            var e = new EventObject { name = name };
            foreach (var (t, listener) in listeners.ToArray())
                if (t == type) Runtime.Guard(listener.Method.DeclaringType?.Name + "." + listener.Method.Name, () => listener(type, e));
        }

        /// <summary>Moves the clip on by deltaTime × timeScale, sending each frame event it passes.</summary>
        void Update()
        {
            Animation a = animation;
            AnimationData clip = a.clip;
            if (clip == null || a.played < 0) return;
            int version = a.version;
            float end = Math.Max(a.position, 0) + Time.deltaTime * a.timeScale;
            while (true)
            {
                float stop = Math.Min(end, clip.duration);
                foreach (var (time, name) in clip.frames.Where(f => f.time > a.position && f.time <= stop).ToList())
                {
                    Send(EventObject.FRAME_EVENT, name);
                    if (a.version != version) return;
                }
                if (end < clip.duration)
                {
                    a.position = end;
                    return;
                }
                a.played++;
                if (clip.playTimes > 0 && a.played >= clip.playTimes)
                {
                    a.position = clip.duration;
                    a.played = -1;
                    Send("complete", clip.name);
                    return;
                }
                if (clip.duration <= 0) return;
                end -= clip.duration;
                a.position = -1;
            }
        }
    }
}
