/*
 * Turns a press and release on a land into a land click. It ignores drags of 50 pixels or more and
 * releases over UI. After one click the selector stays unclickable until IsClickable is set again.
 */
using UnityEngine;

public class KingdomLandSelector : VelravexBehaviour
{
	private const int MIN_MAGNITUDE_FOR_CLICK = 50;
	public Land land;

	private Vector3 lastMousePosition;
	protected KingdomMapController controller;
	public bool IsClickable { get; set; }

	private void Awake()
	{
		controller = GetComponentInParent<KingdomMapController>();
		IsClickable = true;
	}

	public override void OnMouseDown()
	{
		lastMousePosition = Input.mousePosition;
	}

	private void OnMouseUp()
	{
		var delta = Input.mousePosition - lastMousePosition;
		if (IsClickable && delta.magnitude < MIN_MAGNITUDE_FOR_CLICK && VelravexInput.IsPointerNotOverUI())
		{
			OnUninterruptedClick();
		}
	}

	protected virtual void OnUninterruptedClick()
	{
		IsClickable = false;
		controller.OnLandClick(land);
	}
}
