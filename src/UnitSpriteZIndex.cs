/*
 * Each frame sets the sprite's world z to one hundredth of its parent's local z.
 */
using UnityEngine;

public class UnitSpriteZIndex : MonoBehaviour
{
	private void Update()
	{
		Vector3 position = base.transform.position;
		position.z = base.transform.parent.localPosition.z * 0.01f;
		base.transform.position = position;
	}
}
