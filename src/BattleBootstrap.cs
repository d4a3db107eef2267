/*
 * On scene wake, registers the battle controller and unit spawner in the static service, has each
 * load its prefabs, then instantiates the quick time event manager.
 */
using UnityEngine;

public class BattleBootstrap : VelravexBehaviour {
    public GameObject spawner;
    public Transform quickTimeEventsContainer;

    private void Awake() {
        BattleService.BattleController = GetComponentInChildren<BattleController>();
        BattleService.UnitSpawner = spawner.GetComponent<BattleUnitSpawner>();

        BattleService.UnitSpawner.LoadPrefabs();
        BattleService.BattleController.LoadPrefabs();

        InstantiateSame(GameService.AssetFactory.GetAsset("logic", "Quick Time Event Manager"), quickTimeEventsContainer);
    }
}
