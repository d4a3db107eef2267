/*
 * Holds a mana value clamped between zero and maxMana, starting full on Awake.
 */
using UnityEngine;
using Velravex;

public class ManaPool : MonoBehaviour
{
		public float maxMana;

		private float mana;

		public float Mana
		{
				get { return mana; }
				// With maxMana 100, setting 130 stores 100 and setting -5 stores 0.
				set { mana = Mathf.Clamp(value, 0f, maxMana); }
		}

		private void Awake()
		{
				Mana = maxMana;
		}
}
