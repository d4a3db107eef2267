// Stand-in for the Spine runtime core (spine-csharp): skeleton data read from Spine's JSON export (animation names, durations, events, skins), and an AnimationState that queues track entries and fires Start/Complete/End/Event as time advances. Nothing is posed or drawn.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace Spine
{
    public class EventData
    {
        public EventData(string name) { Name = name; }
        public string Name { get; }
        public int Int { get; set; }
        public float Float { get; set; }
        public string String { get; set; }
        public override string ToString() => Name;
    }

    public class Event
    {
        public Event(float time, EventData data) { Time = time; Data = data; }
        public EventData Data { get; }
        public float Time { get; }
        public override string ToString() => Data.Name;
    }

    public class Animation
    {
        // Public here: the game reads these lower-case fields, which the real runtime keeps internal.
        public string name;
        public float duration;
        internal readonly List<Event> events = new List<Event>();
        public Animation(string name, float duration) { this.name = name; this.duration = duration; }
        public string Name => name;
        public float Duration { get => duration; set => duration = value; }
        public override string ToString() => name;
    }

    public class Skin
    {
        public Skin(string name) { Name = name; }
        public string Name { get; }
        public override string ToString() => Name;
    }

    public class Bone
    {
        public Bone(string name) { Name = name; }
        public string Name { get; }
        public float ScaleX { get; set; } = 1f;
        public float ScaleY { get; set; } = 1f;
        /// <summary>
        /// World scale here is only the bone's own ScaleX and ScaleY, with no parent or world
        /// transform; in spine-csharp it is derived from the bone's world matrix, so parent scale
        /// and rotation count.
        /// </summary>
        public float WorldScaleX => ScaleX;
        public float WorldScaleY => ScaleY;
        public override string ToString() => Name;
    }

    public class SkeletonData
    {
        internal const float DefaultDuration = 1f;
        public string Name { get; set; }
        public List<Animation> Animations { get; } = new List<Animation>();
        public List<EventData> Events { get; } = new List<EventData>();
        public List<Skin> Skins { get; } = new List<Skin>();

        public Animation FindAnimation(string name) => Animations.FirstOrDefault(a => a.name == name);
        public EventData FindEvent(string name) => Events.FirstOrDefault(e => e.Name == name);
        public Skin FindSkin(string name) => Skins.FirstOrDefault(s => s.Name == name);

        // An animation the data does not name still plays, for the default duration.
        internal Animation GetOrAdd(string name)
        {
            var a = FindAnimation(name);
            if (a == null) Animations.Add(a = new Animation(name ?? "", name == null ? 0f : DefaultDuration));
            return a;
        }

        internal EventData GetOrAddEvent(string name)
        {
            var e = FindEvent(name);
            if (e == null) Events.Add(e = new EventData(name));
            return e;
        }

        // Reads Spine's JSON export: "animations" {name: {timelines..., "events": [{time, name}]}}, "events", "skins".
        public static SkeletonData FromJson(string json)
        {
            var data = new SkeletonData();
            if (string.IsNullOrWhiteSpace(json)) return data;
            var root = JObject.Parse(json);
            if (root["events"] is JObject evs) foreach (var p in evs.Properties()) data.GetOrAddEvent(p.Name);
            if (root["skins"] is JArray skinArr) foreach (var s in skinArr) data.Skins.Add(new Skin((string)s["name"]));
            else if (root["skins"] is JObject skinObj) foreach (var p in skinObj.Properties()) data.Skins.Add(new Skin(p.Name));
            if (root["animations"] is JObject anims)
                foreach (var p in anims.Properties())
                {
                    float end = p.Value.SelectTokens("$..time").Select(t => (float)t).DefaultIfEmpty(0f).Max();
                    var a = new Animation(p.Name, end > 0f ? end : DefaultDuration);
                    if (p.Value["events"] is JArray keys)
                        foreach (var k in keys)
                            a.events.Add(new Event((float?)k["time"] ?? 0f, data.GetOrAddEvent((string)k["name"])));
                    a.events.Sort((x, y) => x.Time.CompareTo(y.Time));
                    data.Animations.Add(a);
                }
            return data;
        }
    }

    public class Skeleton
    {
        readonly Dictionary<string, Bone> bones = new Dictionary<string, Bone>();
        public Skeleton(SkeletonData data) { Data = data; }
        public SkeletonData Data { get; }
        public Skin Skin { get; private set; }
        public float R { get; set; } = 1f;
        public float G { get; set; } = 1f;
        public float B { get; set; } = 1f;
        public float A { get; set; } = 1f;
        internal Animation PosedAnimation { get; set; }
        internal float PosedTime { get; set; }

        /// <summary>
        /// An unknown skin name gives a new empty skin here; spine-csharp throws an
        /// ArgumentException when the skeleton data has no skin of that name.
        /// </summary>
        public void SetSkin(string skinName) => Skin = Data.FindSkin(skinName) ?? new Skin(skinName);
        /// <summary>
        /// An unknown or null name gives a new bone here, cached by name; spine-csharp's FindBone
        /// returns null for an unknown name and throws an ArgumentNullException for null.
        /// </summary>
        public Bone FindBone(string boneName)
        {
            boneName ??= "";
            if (!bones.TryGetValue(boneName, out var b)) bones[boneName] = b = new Bone(boneName);
            return b;
        }
        /// <summary>
        /// Empty in this stub; in spine-csharp it puts every bone and slot back into its setup
        /// pose.
        /// </summary>
        public void SetToSetupPose() { }
    }

    public class AnimationStateData
    {
        public AnimationStateData(SkeletonData skeletonData) { SkeletonData = skeletonData; }
        public SkeletonData SkeletonData { get; }
        public float DefaultMix { get; set; }
    }

    public class TrackEntry
    {
        // Public here: the game reads this lower-case field, which the real runtime keeps internal.
        public Animation animation;
        internal TrackEntry next;
        internal bool ended;

        public Animation Animation => animation;
        public int TrackIndex { get; internal set; }
        public bool Loop { get; set; }
        public float Delay { get; set; }
        public float TrackTime { get; set; }
        public float TimeScale { get; set; } = 1f;
        public float MixDuration { get; set; }
        public float AnimationEnd => animation.duration;
        public TrackEntry Next => next;
        public bool IsComplete => TrackTime >= AnimationEnd;

        public event AnimationState.TrackEntryDelegate Start, End, Complete;
        public event AnimationState.TrackEntryEventDelegate Event;
        internal void OnStart() => Start?.Invoke(this);
        internal void OnEnd() => End?.Invoke(this);
        internal void OnComplete() => Complete?.Invoke(this);
        internal void OnEvent(Event e) => Event?.Invoke(this, e);
        public override string ToString() => animation == null ? "<none>" : animation.name;
    }

    public class AnimationState
    {
        public delegate void TrackEntryDelegate(TrackEntry trackEntry);
        public delegate void TrackEntryEventDelegate(TrackEntry trackEntry, Event e);
        public event TrackEntryDelegate Start, End, Complete;
        public event TrackEntryEventDelegate Event;

        readonly List<TrackEntry> tracks = new List<TrackEntry>();
        static readonly Animation Empty = new Animation("<empty>", 0f);

        public AnimationState(AnimationStateData data) { Data = data; }
        public AnimationStateData Data { get; }
        public float TimeScale { get; set; } = 1f;

        public TrackEntry GetCurrent(int trackIndex) => trackIndex >= 0 && trackIndex < tracks.Count ? tracks[trackIndex] : null;

        /// <summary>
        /// An unknown animation name, here and in AddAnimation, adds a new animation to the
        /// skeleton data and plays it; spine-csharp throws an ArgumentException for a name the data
        /// does not hold.
        /// </summary>
        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
            => SetAnimation(trackIndex, Data.SkeletonData.GetOrAdd(animationName), loop);

        public TrackEntry SetAnimation(int trackIndex, Animation animation, bool loop)
        {
            var entry = new TrackEntry { animation = animation, Loop = loop, TrackIndex = trackIndex };
            SetCurrent(trackIndex, entry);
            return entry;
        }

        public TrackEntry AddAnimation(int trackIndex, string animationName, bool loop, float delay)
        {
            var anim = Data.SkeletonData.GetOrAdd(animationName);
            var last = GetCurrent(trackIndex);
            if (last == null)
            {
                var e = SetAnimation(trackIndex, anim, loop);
                e.Delay = Math.Max(0f, delay);
                return e;
            }
            while (last.next != null) last = last.next;
            // A queued entry's delay counts on the track time of the entry before it; <= 0 means after that one ends.
            if (delay <= 0f)
            {
                float d = last.AnimationEnd;
                if (d <= 0f) delay = Math.Max(0f, delay + last.TrackTime);
                else delay += last.Loop ? d * (1 + (int)(last.TrackTime / d)) : Math.Max(d, last.TrackTime);
            }
            var entry = new TrackEntry { animation = anim, Loop = loop, TrackIndex = trackIndex, Delay = Math.Max(0f, delay) };
            last.next = entry;
            return entry;
        }

        public TrackEntry SetEmptyAnimation(int trackIndex, float mixDuration)
        {
            var e = SetAnimation(trackIndex, Empty, false);
            e.MixDuration = mixDuration;
            return e;
        }

        public void ClearTracks() { for (int i = 0; i < tracks.Count; i++) ClearTrack(i); }
        public void ClearTrack(int trackIndex)
        {
            var cur = GetCurrent(trackIndex);
            if (cur == null) return;
            tracks[trackIndex] = null;
            cur.next = null;
            FireEnd(cur);
        }

        void SetCurrent(int index, TrackEntry entry)
        {
            while (tracks.Count <= index) tracks.Add(null);
            var old = tracks[index];
            tracks[index] = entry;
            if (old != null) { old.next = null; FireEnd(old); }
            if (tracks[index] == entry) { entry.OnStart(); Start?.Invoke(entry); }
        }

        void FireEnd(TrackEntry e)
        {
            if (e.ended) return;
            e.ended = true;
            e.OnEnd(); End?.Invoke(e);
        }

        public void Update(float delta)
        {
            delta *= TimeScale;
            for (int i = 0; i < tracks.Count; i++)
            {
                var cur = tracks[i];
                if (cur == null) continue;
                float d = delta * cur.TimeScale;
                if (cur.Delay > 0f)
                {
                    cur.Delay -= d;
                    if (cur.Delay > 0f) continue;
                    d = -cur.Delay; cur.Delay = 0f;
                }
                float last = cur.TrackTime, now = Math.Max(0f, last + d);
                if (now <= last) continue;
                cur.TrackTime = now;
                float dur = cur.AnimationEnd;

                // Events keyed inside (last, now] (from 0 on the first update), looping as often as needed.
                if (dur > 0f)
                    for (int k = (int)(last / dur), to = cur.Loop ? (int)(now / dur) : 0; k <= to && tracks[i] == cur; k++)
                        foreach (var ev in cur.animation.events.ToArray())
                        {
                            float at = k * dur + ev.Time;
                            if ((at > last || (last == 0f && at == 0f)) && at <= now) { cur.OnEvent(ev); Event?.Invoke(cur, ev); }
                            if (tracks[i] != cur) break;
                        }
                if (tracks[i] != cur) continue;

                int completes = dur <= 0f ? (last == 0f ? 1 : 0) : cur.Loop ? (int)(now / dur) - (int)(last / dur) : (last < dur && now >= dur ? 1 : 0);
                for (int c = 0; c < completes && tracks[i] == cur; c++) { cur.OnComplete(); Complete?.Invoke(cur); }
                if (tracks[i] != cur) continue;

                var next = cur.next;
                if (next != null)
                {
                    if (now >= next.Delay) { next.Delay = 0f; SetCurrent(i, next); }
                }
                else if (!cur.Loop && now >= dur) FireEnd(cur);
            }
        }
    }
}
