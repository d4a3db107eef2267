/*
 * Shows the pointer while no boss fight has started yet and the battle controller allows one; the
 * quest lists are ignored.
 */
using UnityEngine;

public class BossFightPointer : UIPointer
{
    protected override bool GetAnimatorShowState()
    {
        return !GameService.GameStats.firstBossFightStarted && BattleService.BattleController.CanStartBossFight();
    }
}
