/*
 * Fades in one enemy avatar for the coming battle. Start hides the container, then a coroutine
 * waits a short delay, creates a wave configurator, takes its boss and a tower or boss objective,
 * and instantiates the avatar before fading the container in. The config field is only set inside
 * GetTypeOfBattle, so the boss must be fetched before the objective text and the avatar's Init
 * read config.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class EnemyUnitsView : MonoBehaviour {
    public CanvasGroup enemiesContainer;
    public GameObject enemyAvatarPrefab;

    public float delayBeforeStartup = 0.2f;

    public float containerShowDuration = 1f;
    
    private class BattleAvatar {
        public EnemyUnit unit;
        public string objectiveText;

        public BattleAvatar(EnemyUnit unit, string objectiveText) {
            this.unit = unit;
            this.objectiveText = objectiveText;
        }
    }

    private BattleWaveConfigurator config;

    private void Start() {
        // The container is hidden at once so nothing shows during the startup delay.
        enemiesContainer.alpha = 0;

        StartCoroutine(ShowEnemies());
    }

    private IEnumerator ShowEnemies() {
        yield return new WaitForSeconds(delayBeforeStartup);
        BattleAvatar ava = GetEnemyAvatarDescription();
        AddAvatar(ava.unit, ava.objectiveText, enemiesContainer.transform);

        enemiesContainer.DOFade(1, containerShowDuration);
    }

    private BattleAvatar GetEnemyAvatarDescription() {
        // The argument order matters: C# evaluates left to right, so GetTypeOfBattle runs first
        // and assigns config, which GetObjectiveDescription then reads.
        return new BattleAvatar(GetTypeOfBattle(), GetObjectiveDescription());
    }

    private string GetObjectiveDescription() {
        return config.IsTowerBattle() ? "Destroy Tower" : "Defeat Boss";
    }

    private EnemyUnit GetTypeOfBattle() {
        config = BattleWaveConfigurator.Create();
        return config.GetBoss();
    }
    
    private void AddAvatar(EnemyUnit unit, string objective, Transform container) {
        EnemyAvatar avatar = Instantiate(enemyAvatarPrefab, container).GetComponent<EnemyAvatar>();

        avatar.Init(unit, objective, config.IsTowerBattle());
    }
}
