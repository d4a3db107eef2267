/*
 * Plays confetti. Init must supply the containers first; each call then picks up to four
 * containers in random order and spawns the prefab in each, 0.3 seconds apart.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UIEffectsManager : VelravexBehaviour
{
	public GameObject confettiPrefab;

	private List<Transform> confettiContainers;

	public void Init(List<Transform> confettiContainers)
	{
		this.confettiContainers = confettiContainers;
	}

	public void ShowConfettiAnimation()
	{
		var confettiContainerList = confettiContainers.WithRandomOrder().Take(4).ToList();

		for (int i = 0; i < confettiContainerList.Count; i++)
		{
			// With four containers, the delays are 0, 0.3, 0.6 and 0.9 seconds.
			StartCoroutine(ShowConfetti(confettiContainerList[i], i * 0.3f));
		}
	}

	private IEnumerator ShowConfetti(Transform container, float delay)
	{
		yield return new WaitForSeconds(delay);
		InstantiateSame(confettiPrefab, container);
	}
}
