/*
 * Counts a cast spell's remaining active time down each frame and exposes its mana cost, active
 * flag and progress.
 */
using UnityEngine;

public class Spell : MonoBehaviour, ISpell
{
		public string spellName;
		public float manaCost;
		[Range(0, 3)]
		public int tier;
		public float duration;

		private float currentDuration;

		public float ManaCost
		{
				get { return manaCost; }
		}

		public bool IsActive
		{
				get { return currentDuration > 0f; }
		}

		public float ActivationProgress
		{
				// Rises from 0 at cast to 1 at expiry: with duration 4 and 1 s left, it is (4 - 1)
				// / 4 = 0.75.
				get { return (duration - currentDuration) / duration; }
		}


		public void Cast()
		{
				// Casting again while active restarts the full duration.
				currentDuration = duration;
		}

		private void Update()
		{
				if (IsActive)
				{
						currentDuration = Mathf.Max(0f, currentDuration - Time.deltaTime);

						// Snaps tiny leftovers to exactly zero, so IsActive turns false.
						if (Mathf.Approximately(0f, currentDuration))
						{
								currentDuration = 0f;
						}
				}
		}
}
