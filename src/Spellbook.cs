/*
 * Builds the spell list from prefabs in Start and casts spells by spending mana from the ManaPool
 * on the same object. A cast needs the spell to be inactive and to have enough mana.
 */
using System.Collections.Generic;
using UnityEngine;
using Velravex;

public class Spellbook : VelravexBehaviour
{
	public List<GameObject> testSpellPrefabs;
	public List<Spell> spells;
	
	private ManaPool manaPool;

	void Awake()
	{
		manaPool = GetComponent<ManaPool>();
	}

	void Start()
	{
		spells = new List<Spell>();
		// Replaces any spells assigned in the inspector with the Spell components of instantiated
		// prefabs.
		testSpellPrefabs.ForEach(prefab => spells.Add(InstantiateSame(prefab, transform).GetComponent<Spell>()));
	}

	public bool Cast(Spell spell)
	{
		if (CanCast(spell))
		{
			// Mana is spent before the spell starts; the ManaPool setter clamps the result at
			// zero.
			manaPool.Mana -= spell.ManaCost;
			spell.Cast();
			return true;
		}

		return false;
	}

	public bool CanCast(Spell spell)
	{
		// Equal mana suffices: mana 10 and cost 10 passes and leaves 0.
		return !spell.IsActive && manaPool.Mana >= spell.ManaCost;
	}
		
}
