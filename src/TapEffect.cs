/*
 * Returns a pooled effect to Pooly lifetime seconds after each enable, so every reuse restarts the
 * timer.
 */
using System.Collections;
using Ez.Pooly;
using UnityEngine;

public class TapEffect : MonoBehaviour
{
	public float lifetime;

	private void OnEnable()
	{
		StartCoroutine(Despawn());
	}

	private IEnumerator Despawn()
	{
		yield return new WaitForSeconds(lifetime);
		Pooly.Despawn(transform);
	}
}
