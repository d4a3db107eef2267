/*
 * Serializable save record of battle slots, unlock progress and queued chest types, converting the
 * live list and queue into arrays.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class BattleSlotsSnapshot
{
    public BattleSlot[] slots;

    public ChestType[] chestQueue;

    public int highestUnlockedLevel;

    public int numberOfPremiumSlotsUnlocked;

    public BattleSlotsSnapshot(List<BattleSlot> slots, int highestUnlockedLevel, int numberOfPremiumSlotsUnlocked, Queue<ChestType> chestQueue)
    {
        this.slots = slots.ToArray();
        this.highestUnlockedLevel = highestUnlockedLevel;
        this.numberOfPremiumSlotsUnlocked = numberOfPremiumSlotsUnlocked;
        // Queue order is kept: ToArray puts the next chest to dequeue first.
        this.chestQueue = chestQueue.ToArray();
    }
}
