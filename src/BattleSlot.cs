/*
 * Describes one battle grid slot. It holds one unit id and one chest type, where NONE means
 * absent, plus spawn, unlock and premium flags. A slot counts as empty only when both the unit and
 * the chest are NONE.
 */
using System;
using UnityEngine;

[Serializable]
public class BattleSlot
{
	public int slotId;

	public UnitID unitId;

	public ChestType chestType;

	public bool isSpawned;

	public bool isUnlocked;

	public bool isPremiumSlot;

	public static BattleSlot CreateBattleSlot(int slotId, bool isPremiumSlot, bool isUnlocked)
	{
		// New slots start with no unit and no chest and are not spawned.
		return new BattleSlot
		{
			slotId = slotId,
			unitId = UnitID.NONE,
			chestType = ChestType.NONE,
			isPremiumSlot = isPremiumSlot,
			isUnlocked =  isUnlocked
		};
	}

	public void AddUnitId(UnitID unitId)
	{
		this.unitId = unitId;
	}

	public void AddChest(ChestType chestType)
	{
		this.chestType = chestType;
	}

	public bool IsEmpty()
	{
		return !HasUnit() && !HasChest();
	}

	public bool HasUnit()
	{
		return unitId != UnitID.NONE;
	}

	public bool HasChest()
	{
		return chestType != ChestType.NONE;
	}

	public void ClearSlot()
	{
		unitId = UnitID.NONE;
		chestType = ChestType.NONE;
	}

	public void UnlockSlot()
	{
		isUnlocked = true;
	}

	public void SwapContent(BattleSlot slot)
	{
		// Only the content and the spawn flag are copied; slotId and the unlock and premium flags
		// stay with this slot.
		unitId = slot.unitId;
		chestType = slot.chestType;
		isSpawned = slot.isSpawned;
	}
}
