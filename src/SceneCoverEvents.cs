/*
 * Forwards animation-event calls on this object to the referenced SceneCover's covered and
 * uncovered handlers.
 */
using UnityEngine;
using UnityEngine.UI;


public class SceneCoverEvents : MonoBehaviour
{
    public SceneCover sceneCover;

    public void OnSceneCovered()
    {
        sceneCover.SceneCoveredEvent();
    }

    public void OnSceneUncovered()
    {
        sceneCover.SceneUncoveredEvent();
    }
}
