/*
 * Destroys its game object as soon as any track entry of the assigned Spine animation state raises
 * End.
 */
using Spine.Unity;
using UnityEngine;

public class DestroyOnAnimationEnd : MonoBehaviour
{
    public SkeletonAnimation animation;
    private void Start()
    {
        animation.AnimationState.End += (trackEntry) => { Destroy(this.gameObject); };
    }
}
