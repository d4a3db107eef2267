/*
 * Drives the curtain that hides scene changes through an Animator bool. CoverScene closes it, or
 * reports covered at once if it is already closed, and UncoverScene opens it. Animation events,
 * relayed by SceneCoverEvents, call SceneCoveredEvent and SceneUncoveredEvent. These update the
 * state and raise onCovered and onUncovered; uncovering also marks the scene as loaded and hides
 * the curtains.
 */
using UnityEngine;
using UnityEngine.UI;

public class SceneCover : MonoBehaviour
{
    private const string ANIM_PARAM_COVER_SCENE = "cover_scene";
    
    public delegate void OnCoveredAction();

    public delegate void OnUncoveredAction();

    public Animator coverAnimator;
    public GameObject rightCurtain;
    public GameObject leftCurtain;
    /// <summary>
    /// Starts as true, so the first CoverScene raises the covered event straight away with no sound
    /// or animation.
    /// </summary>
    private bool isCovered = true;
    public bool IsCovered { get { return isCovered; } }

    public event OnCoveredAction onCovered;
    public event OnUncoveredAction onUncovered;

    public void SceneCoveredEvent()
    {
        isCovered = true;

        if (onCovered != null)
        {
            onCovered();
        }
    }

    public void SceneUncoveredEvent()
    {
        //Used by animator
        if (onUncovered != null)
        {
            onUncovered();
        }

        GameService.SceneManager.isSceneLoaded = true;

        SetDoorVisible(false);
    }

    public void CoverScene()
    {
        SetDoorVisible(true);
        // Already covered: the covered event fires immediately instead of waiting for an animation
        // event.
        if (isCovered)
        {
            SceneCoveredEvent();
            return;
        }
        GameService.AudioManager.PlayOneShot("gate_close");
        coverAnimator.SetBool(ANIM_PARAM_COVER_SCENE, true);
        
    }
    
    public void UncoverScene()
    {
        SetDoorVisible(true);
        GameService.AudioManager.PlayOneShot("gate_open");
        // isCovered turns false as opening begins and only becomes true again when a closing
        // animation reports completion.
        isCovered = false;
        coverAnimator.SetBool(ANIM_PARAM_COVER_SCENE, false);
    }

    private void SetDoorVisible(bool visible)
    {
        rightCurtain.SetActive(visible);
        leftCurtain.SetActive(visible);
    }

    
}
