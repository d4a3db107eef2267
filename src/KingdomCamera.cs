/*
 * Camera for the kingdom map that moves only along x. While it is not locked, a left-button drag
 * pans it by the pointer's pixel change converted to world units, and every frame its x is clamped
 * to minX..maxX. Focus tweens to a target x and keeps the camera locked until the tween completes.
 * CinematicFocus chains the border show, a delay, that focus and the border hide into one DOTween
 * sequence.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class KingdomCamera : MonoBehaviour
{
	public float minX;
	public float maxX;
	public GameObject unclickableLayer;
	public CinematicBorders cinematicBorders;
	public KingdomMapController mapController;
	private float? lastMousePosition;
	private float pixelWorldSize;
	public bool isLocked;

	private void Start()
	{
		Camera cam = GetComponent<Camera>();
		// Width in world units of one screen pixel at the camera's depth, measured between screen
		// x 0 and 1; a 30-pixel drag moves the camera 30 times this width.
		Vector3 vector3D1 = cam.ScreenToWorldPoint(new Vector3(0, 0, -cam.transform.position.z));
		Vector3 vector3D2 = cam.ScreenToWorldPoint(new Vector3(1, 0, -cam.transform.position.z));
		pixelWorldSize = Vector3.Distance(vector3D1, vector3D2);
	}

	private void Update()
	{
		if (!isLocked)
		{
			MouseUpdate();
		}

		FixCameraPosition();
	}

	private void MouseUpdate()
	{
		// left mouse click
		if (Input.GetMouseButton(0) && VelravexInput.IsPointerNotOverUI())
		{
			// Null on the first frame the button is held, so a new press does not make the camera
			// jump.
			if (lastMousePosition != null)
			{
				float mouseMove = Input.mousePosition.x - lastMousePosition.Value;
				float f = pixelWorldSize * mouseMove;
				transform.Translate(-f, 0.0f, 0.0f);
			}

			lastMousePosition = Input.mousePosition.x;
		}
		else
		{
			lastMousePosition = null;
		}
	}

	private void FixCameraPosition()
	{
		transform.position = new Vector3(Mathf.Clamp(transform.position.x, minX, maxX), transform.position.y, transform.position.z);
	}

	public Tweener Focus(Transform target, float duration = 0f, Action onComplete = null)
	{
		return Focus(target.position.x, duration, onComplete);
	}

	public Tweener Focus(float xPosition, float duration = 0f, Action onComplete = null)
	{
		isLocked = true;
		Vector3 destination = new Vector3(xPosition, transform.position.y, transform.position.z);
		// The camera is unlocked and the unclickable layer hidden only when the tween completes,
		// before the caller's callback runs.
		return transform.DOMove(destination, duration).OnComplete(delegate
		{
			isLocked = false;
			unclickableLayer.SetActive(false);
			if (onComplete != null)
			{
				onComplete.Invoke();
			}
		}).SetEase(Ease.InOutSine);
	}

	public void CinematicFocus(Transform target, float duration, float delay, Action onComplete)
	{
		isLocked = true;
		unclickableLayer.SetActive(true);
		Sequence seq = DOTween.Sequence();
		seq.Append(cinematicBorders.GetShowSequence()).AppendInterval(delay);
		seq.Append(Focus(target, duration, onComplete));
		if (GameService.LandsManager.landToUnlock == Land.LAND_TUTORIAL)
		{
			mapController.ShowRankUpAnim();
		}

		seq.Append(cinematicBorders.GetHideSequnce());
	}
}
