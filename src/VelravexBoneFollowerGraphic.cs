/*
 * Extends the Spine bone follower for UI so that each late update the RectTransform either takes
 * the bone's world scale or resets to a scale of 1.
 */
using Spine.Unity;
using UnityEngine;

public class VelravexBoneFollowerGraphic : BoneFollowerGraphic
{
	public bool followWorldScale;

	public override void LateUpdate()
	{
		base.LateUpdate();
		RectTransform rectTransform = base.transform as RectTransform;
		if (rectTransform == null)
		{
			return;
		}
		Vector3 localScale = this.followWorldScale ? new Vector3(this.bone.WorldScaleX, this.bone.WorldScaleY, 1f) : new Vector3(1f, 1f, 1f);

		rectTransform.localScale = localScale;
	}
}
