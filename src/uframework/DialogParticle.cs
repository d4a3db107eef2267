/*
 * Adds the current dialog canvas's sorting order plus one to every child particle renderer, so
 * order 2 over canvas 10 becomes 13.
 */
using UnityEngine;
using UnityEngine.UI;

namespace uframework{
	public class DialogParticle:MonoBehaviour
	{
		public void Awake(){
			var renderers = gameObject.GetComponentsInChildren<ParticleSystemRenderer>();
			foreach (var s in renderers) {
				s.sortingOrder += DialogStateManager.Instance.currentCavans.sortingOrder + 1;
			}
		}
	}
}
