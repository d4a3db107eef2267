/*
 * Serializable save record of battle progress counters and whether any battle was lost.
 */
using System;

[Serializable]
public class BattlesSnapshot
{
    public bool hasAnyBattleLost;
	public int unitsBeatenCounter;
	public int bossBeatenCounter;
	public int bossAttempts;

    public BattlesSnapshot(bool hasAnyBattleLost, int unitsBeatenCounter, int bossBeatenCounter, int bossAttempts)
	{
        this.hasAnyBattleLost = hasAnyBattleLost;
        this.unitsBeatenCounter = unitsBeatenCounter;
        this.bossBeatenCounter = bossBeatenCounter;
		this.bossAttempts = bossAttempts;
    }
}
