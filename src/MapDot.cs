/*
 * One numbered map dot; setting its Spine animation to unlocked or flag_idle also turns its number
 * green.
 */
using Spine.Unity;
using TMPro;
using UnityEngine;

public class MapDot : MonoBehaviour
{
	public SkeletonAnimation spine;
	public TextMeshPro dotNumber;

	public void ChangeDotState(string animationName, bool loop)
	{
		spine.AnimationState.SetAnimation(0, animationName, loop);
		if (animationName == "unlocked" || animationName == "flag_idle")
		{
			dotNumber.color = Color.green;
		}
	}

	public void SetVisualIndex(int i)
	{
		dotNumber.text = i.ToString();
	}
}
