/*
 * Eases the camera toward a point zOffset behind the CameraTarget transform, starting a quarter
 * second after Start. Screens narrower than 9:16 push the camera 3 units further back. Following
 * uses hysteresis: the camera snaps exactly once it is within gluedDistance, stays put while glued
 * and nearer than ungluedDistance, and otherwise SmoothDamps with a time chosen by whether the
 * player is scrolling.
 */
using System.Collections;
using UnityEngine;

public class LandCamera : MonoBehaviour
{
    public Transform plane;
    public float keyboardSpeed;
    public float bottomBorder;
    public float topBorder;
    public Transform target;

    private CameraTarget cameraTarget;

    public float scrollingSmoothTime;
    public float freeSmoothTime;
    public float zOffset;

    public float gluedDistance = 0.002f;
    public float ungluedDistance = 0.5f;

    private bool isFollowingTarget = false;
    private bool glued = true;

    private void Awake()
    {
        cameraTarget = target.GetComponent<CameraTarget>();

        // For example, 1080x2340 gives about 0.46, below the 0.5625 of 9:16.
        if ((float)Screen.width / Screen.height < GameConfig.TALL_SCREEN_RATIO_LIMIT)
            zOffset += 3;
    }

    private void Start()
    {
        StartCoroutine(WaitAndStartFollow());
        GameService.AudioManager.StickTargetTransform = cameraTarget.transform;
    }

    private void Update()
    {
        if (isFollowingTarget)
        {
            var targetPos = target.position + Vector3.back * zOffset;
            var distance = Vector3.Distance(targetPos, transform.position);

            if (distance < gluedDistance)
            {
                glued = true;
                transform.position = targetPos;
            }
            if (distance > ungluedDistance || !glued)
            {
                glued = false;
                var smoothTime = cameraTarget.isScrolling ? scrollingSmoothTime : freeSmoothTime;
                transform.position = Vector3.SmoothDamp(transform.position, targetPos, ref velocity, smoothTime);
            }
        }
    }

    private IEnumerator WaitAndStartFollow()
    {
        yield return new WaitForSeconds(.25f);
        isFollowingTarget = true;
    }

    /// <summary>
    /// SmoothDamp's running velocity, carried from frame to frame.
    /// </summary>
    private Vector3 velocity = Vector3.zero;
}
