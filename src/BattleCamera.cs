/*
 * Tweens an orthographic camera to a target zoom and position on start, and tweens it back to that
 * position whenever the controller reports that a camera shake has finished.
 */
using DG.Tweening;
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class BattleCamera : MonoBehaviour {
    private Camera cam;

    public float targetSize;
    public Vector3 targetPosition;
    public float zoomDuration;

    void Start() {
        BattleService.BattleController.onCameraShakeCompleted += OnCameraShakeCompleted;
        
        cam = GetComponent<Camera>();
        
        cam.DOOrthoSize(targetSize, zoomDuration);
        cam.transform.DOMove(targetPosition, zoomDuration);
    }

    /// <summary>
    /// Unsubscribes so that the controller's delegate keeps no callback to a destroyed camera.
    /// </summary>
    private void OnDestroy() {
        BattleService.BattleController.onCameraShakeCompleted -= OnCameraShakeCompleted;
    }

    private void OnCameraShakeCompleted() {
        cam.transform.DOMove(targetPosition, zoomDuration);
    }
}
