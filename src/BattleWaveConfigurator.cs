/*
 * Configures a battle's enemy pool and seeded random source. Create returns the dev configurator
 * when the controller is in dev mode and the scene's DevBattleBootstrap lists enemies, and the
 * scratch configurator otherwise. Create then calls Init, which seeds the generator and loads the
 * enemies allowed for the subclass's land and battle number.
 */
using System.Collections.Generic;
using System.Linq;
using QuickEngine.Extensions;
using UnityEngine;

public abstract class BattleWaveConfigurator
{
    protected BattleUnitsDefinitionsContainer container;
    public List<EnemyUnit> Enemies { get; protected set; }
    public XorShift Random { get; private set; }
    protected BattleType battleType { get; }
    public abstract int BattleLevel { get; }

    public static BattleWaveConfigurator Create()
    {
        BattleWaveConfigurator waveConfigurator;
        if (HasDevEnemyWaves())
        {
            var enemyWaves = GameObject.FindObjectOfType<DevBattleBootstrap>().enemyUnits.ToList();
            waveConfigurator = new DevBattleWaveConfigurator(enemyWaves);
        }
        else
        {
            waveConfigurator = new ScratchBattleWaveConfigurator();
        }
        
        // Init runs after construction is complete, so the overridden seed, land and battle number
        // are called on a fully built subclass.
        waveConfigurator.Init();

        return waveConfigurator;
    }

    private static bool HasDevEnemyWaves()
    {
        return BattleService.BattleController != null &&
               BattleService.BattleController.IsInDevMode &&
               !GameObject.FindObjectOfType<DevBattleBootstrap>().enemyUnits.IsNullOrEmpty();
    }
    
    protected BattleWaveConfigurator()
    {
        battleType = BattleType.BOSS;

        container = GameService.AssetFactory
            .GetAsset("logic", "Battle Units Definitions Container")
            .GetComponent<BattleUnitsDefinitionsContainer>();
    }

    protected virtual void Init()
    {
        InitRandomGenerator();
        InitAvailableEnemies();
    }

    private void InitRandomGenerator()
    {   
        var xxHash = new XXHash(GameService.LandsManager.ActiveLand.battleSeed);
        // The generator seed depends only on the active land's battleSeed and the subclass's
        // GetHashSeed value.
        Random = new XorShift((int)xxHash.GetHash(GetHashSeed()));
    }

    protected abstract int GetHashSeed();

    protected abstract int GetBattleNumber();
    protected abstract Land GetLand();

    public abstract EnemyUnit GetBoss();

    public abstract bool IsTowerBattle();

    private void InitAvailableEnemies()
    {
        Enemies = container.GetEnemyUnits(GetLand(), GetBattleNumber());
    }

    public EnemyUnit GetRandomEnemy()
    {
        // Picks from Enemies with the seeded generator; the shown code does not handle an empty
        // list.
        return Random.ArrayElement(Enemies);
    }
}
