/*
 * Moves this object each frame to target's bottom-left world corner, which GetWorldCorners writes
 * first.
 */
using UnityEngine;

public class StickyScreenPosition : MonoBehaviour
{
	public RectTransform target;
		
	void Update () {
		var worldCorners = new Vector3[4];
		target.GetWorldCorners(worldCorners);
		transform.position = worldCorners[0];
	}
}
