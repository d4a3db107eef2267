/*
 * Holds the player's battle counters and copies them to and from a BattlesSnapshot.
 * GetNextBossLevel gives the level at which the next boss spawns.
 */
using UnityEngine;

public class BattlesManager : MonoBehaviour
{
    public bool hasAnyBattleLost;
    public int enemiesBeatenCounter;
    public int bossesBeatenCounter;
    public int bossAttempts;

    public BattleSlotVault GetCurrentSlotVault()
    {
        return GameService.BattleSlotScratchVault;
    }

    public BattlesSnapshot TakeSnapshot()
    {
        return new BattlesSnapshot(hasAnyBattleLost, enemiesBeatenCounter, bossesBeatenCounter, bossAttempts);
    }

    public void ApplySnapshot(BattlesSnapshot snapshot)
    {
        if(snapshot != null)
        {
            hasAnyBattleLost = snapshot.hasAnyBattleLost;
            // The snapshot's unitsBeatenCounter maps to enemiesBeatenCounter, and its
            // bossBeatenCounter maps to bossesBeatenCounter; a null snapshot leaves all counters
            // as they are.
            enemiesBeatenCounter = snapshot.unitsBeatenCounter;
            bossesBeatenCounter = snapshot.bossBeatenCounter;
            bossAttempts = snapshot.bossAttempts;
        }
    }

    public int GetNextBossLevel()
    {
        // With 2 bosses beaten, the next boss is level 3.
        return bossesBeatenCounter + 1;
    }
}
