/*
 * Wave configuration for scratch battles, taken from the active land and seeded from that land's
 * boss id.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Scratch Battle Wave", menuName = "Scriptables/Battle Waves/Scratch Battle Wave", order = 1)]
public class ScratchBattleWaveConfigurator : BattleWaveConfigurator
{
    public override int BattleLevel => 0;

    protected override int GetHashSeed()
    {
        // The seed is 1000 plus 100 per boss id, so boss id 3 gives 1300.
        return 1000 + 100 * (int) GameService.LandsManager.ActiveLand.bossID;
    }

    protected override int GetBattleNumber()
    {
        return 10;
    }

    protected override Land GetLand()
    {
        return GameService.LandsManager.ActiveLand.land;
    }


    public override EnemyUnit GetBoss()
    {
        var mgr = GameService.LandsManager;
        var progress = mgr.GetLandProgress();

        // During a land boss fight the land's own boss is used; otherwise enemies cycle by land
        // progress, so with 4 enemies, progress 6 picks index 2.
        var bossId = mgr.IsBossFight()
            ? mgr.ActiveLand.bossID
            : Enemies[progress % Enemies.Count].unitID;

        return GameService.UnitVault.GetEnemyUnit(bossId);
    }

    public bool IsFinalBossBattle()
    {
        return battleType == BattleType.BOSS;
    }

    public override bool IsTowerBattle()
    {
        return battleType == BattleType.COMMON;
    }
}
