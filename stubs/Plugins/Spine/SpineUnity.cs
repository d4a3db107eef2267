// Stand-in for spine-unity (Spine.Unity): SkeletonDataAsset (skeleton JSON from a text asset), SkeletonAnimation/SkeletonGraphic components whose Update advances their AnimationState, BoneFollowerGraphic, the inspector attributes and WaitForSpineAnimationComplete.
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Spine.Unity
{
    public class SkeletonDataAsset : ScriptableObject
    {
        public TextAsset skeletonJSON;
        public float defaultMix;
        [NonSerialized] SkeletonData skeletonData;

        public SkeletonData GetSkeletonData(bool quiet)
        {
            if (skeletonData == null)
            {
                // A missing JSON asset gives empty skeleton data in this stub, and so does a parse
                // error after it is logged; spine-unity logs and returns null in both cases.
                try { skeletonData = SkeletonData.FromJson(skeletonJSON != null ? skeletonJSON.text : null); }
                catch (Exception e) { if (!quiet) Debug.LogError("Error reading skeleton JSON file for SkeletonData asset: " + name + "\n" + e.Message); skeletonData = new SkeletonData(); }
                skeletonData.Name = name;
            }
            return skeletonData;
        }

        public AnimationStateData GetAnimationStateData() => new AnimationStateData(GetSkeletonData(true)) { DefaultMix = defaultMix };
        public void Clear() => skeletonData = null;
    }

    public class SkeletonRenderer : MonoBehaviour
    {
        public SkeletonDataAsset skeletonDataAsset;
        public string initialSkinName;
        [NonSerialized] public bool valid;
        [NonSerialized] Skeleton skeletonInstance;

        public Skeleton skeleton { get { Initialize(false); return skeletonInstance; } }
        public Skeleton Skeleton => skeleton;
        public SkeletonDataAsset SkeletonDataAsset => skeletonDataAsset;

        public virtual void Awake() => Initialize(false);

        public virtual void Initialize(bool overwrite, bool quiet = false)
        {
            if (valid && !overwrite) return;
            var data = skeletonDataAsset != null ? skeletonDataAsset.GetSkeletonData(quiet) : new SkeletonData();
            skeletonInstance = new Skeleton(data);
            if (!string.IsNullOrEmpty(initialSkinName) && initialSkinName != "default") skeletonInstance.SetSkin(initialSkinName);
            valid = true;
        }
    }

    public class SkeletonAnimation : SkeletonRenderer
    {
        [SerializeField] [SpineAnimation] private string _animationName;
        public bool loop;
        public float timeScale = 1f;
        [NonSerialized] AnimationState state;

        public AnimationState AnimationState { get { Initialize(false); return state; } }
        public string AnimationName
        {
            get => AnimationState.GetCurrent(0)?.Animation?.Name;
            set { _animationName = value; if (string.IsNullOrEmpty(value)) AnimationState.ClearTrack(0); else AnimationState.SetAnimation(0, value, loop); }
        }

        public static SkeletonAnimation AddToGameObject(GameObject gameObject, SkeletonDataAsset skeletonDataAsset, bool quiet = false)
        {
            var c = gameObject.AddComponent<SkeletonAnimation>();
            c.skeletonDataAsset = skeletonDataAsset;
            c.Initialize(true, quiet);
            return c;
        }

        public override void Initialize(bool overwrite, bool quiet = false)
        {
            if (valid && !overwrite) return;
            base.Initialize(overwrite, quiet);
            state = new AnimationState(skeletonDataAsset != null ? skeletonDataAsset.GetAnimationStateData() : new AnimationStateData(skeleton.Data));
            if (!string.IsNullOrEmpty(_animationName)) state.SetAnimation(0, _animationName, loop);
        }

        public virtual void Update() { if (valid && state != null) state.Update(Time.deltaTime * timeScale); }
    }

    public class SkeletonGraphic : MaskableGraphic
    {
        public SkeletonDataAsset skeletonDataAsset;
        public string initialSkinName = "default";
        [SpineAnimation] public string startingAnimation = "";
        public bool startingLoop;
        public float timeScale = 1f;
        public bool freeze;
        [NonSerialized] Skeleton skeleton;
        [NonSerialized] AnimationState state;

        public Skeleton Skeleton { get { Initialize(false); return skeleton; } }
        public AnimationState AnimationState { get { Initialize(false); return state; } }
        public SkeletonDataAsset SkeletonDataAsset => skeletonDataAsset;
        public bool IsValid => skeleton != null;

        protected override void Awake() { base.Awake(); Initialize(false); }

        public void Initialize(bool overwrite)
        {
            if (skeleton != null && !overwrite) return;
            var data = skeletonDataAsset != null ? skeletonDataAsset.GetSkeletonData(false) : new SkeletonData();
            skeleton = new Skeleton(data);
            if (!string.IsNullOrEmpty(initialSkinName) && initialSkinName != "default") skeleton.SetSkin(initialSkinName);
            state = new AnimationState(skeletonDataAsset != null ? skeletonDataAsset.GetAnimationStateData() : new AnimationStateData(data));
            if (!string.IsNullOrEmpty(startingAnimation)) state.SetAnimation(0, startingAnimation, startingLoop);
        }

        public virtual void Update() { if (!freeze && state != null) state.Update(Time.deltaTime * timeScale); }
    }

    public class BoneFollowerGraphic : MonoBehaviour
    {
        public SkeletonGraphic skeletonGraphic;
        public string boneName;
        public bool followBoneRotation = true;
        public bool followSkeletonFlip = true;
        public bool followLocalScale;
        public bool followXYPosition = true;
        public bool followZPosition = true;
        [NonSerialized] Bone followed;

        public Bone bone { get => followed; set => followed = value; }
        public SkeletonGraphic SkeletonGraphic { get => skeletonGraphic; set { skeletonGraphic = value; followed = null; } }

        /// <summary>
        /// Only looks the bone up and never moves, rotates or scales this transform; spine-unity's
        /// BoneFollowerGraphic places the transform on the bone every LateUpdate.
        /// </summary>
        public virtual void LateUpdate()
        {
            if (followed == null) followed = skeletonGraphic != null ? skeletonGraphic.Skeleton.FindBone(boneName) : new Bone(boneName ?? "");
        }
    }

    public static class SkeletonExtensions
    {
        public static void SetColor(this Skeleton skeleton, Color color) { skeleton.R = color.r; skeleton.G = color.g; skeleton.B = color.b; skeleton.A = color.a; }

        /// <summary>
        /// Only records the animation and time and ignores loop, so no bone moves; an unknown name
        /// even adds an animation to the data. spine-unity applies the animation to the skeleton at
        /// that time.
        /// </summary>
        public static void PoseWithAnimation(this Skeleton skeleton, string animationName, float time, bool loop = false)
        {
            skeleton.PosedAnimation = skeleton.Data.GetOrAdd(animationName);
            skeleton.PosedTime = time;
        }
    }

    [AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
    public abstract class SpineAttributeBase : PropertyAttribute
    {
        public string dataField = "";
        public string startsWith = "";
        public bool includeNone = true;
        public bool fallbackToTextField;
    }

    public class SpineAnimation : SpineAttributeBase
    {
        public SpineAnimation(string startsWith = "", string dataField = "", bool includeNone = true, bool fallbackToTextField = false)
        { this.startsWith = startsWith; this.dataField = dataField; this.includeNone = includeNone; this.fallbackToTextField = fallbackToTextField; }
    }

    public class SpineEvent : SpineAttributeBase
    {
        public bool audioOnly;
        public SpineEvent(string startsWith = "", string dataField = "", bool includeNone = true, bool fallbackToTextField = false, bool audioOnly = false)
        { this.startsWith = startsWith; this.dataField = dataField; this.includeNone = includeNone; this.fallbackToTextField = fallbackToTextField; this.audioOnly = audioOnly; }
    }

    // Yields until the entry raises Complete (or End too, if asked); a null entry is done at once.
    public class WaitForSpineAnimationComplete : IEnumerator
    {
        bool fired;

        public WaitForSpineAnimationComplete(TrackEntry trackEntry, bool includeEndEvent = false)
        {
            if (trackEntry == null) { Debug.LogWarning("TrackEntry was null. Coroutine will continue immediately."); fired = true; return; }
            trackEntry.Complete += _ => fired = true;
            if (includeEndEvent) trackEntry.End += _ => fired = true;
        }

        public bool MoveNext() => !fired;
        public void Reset() { }
        public object Current => null;
    }
}
