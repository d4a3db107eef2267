/*
 * Each frame it shows exactly one of the timer, the boss button or the enemy counter: the timer
 * during a boss fight, otherwise the button once enough enemies are beaten, and the counter before
 * that.
 */
using UnityEngine;

public class BossUI : MonoBehaviour
{
    public GameObject timer;
    public GameObject button;
    public GameObject counter;

    private int numberOfEnemiesToBeat;

    private void Start()
    {
        numberOfEnemiesToBeat = GameService.GameConfig.numberOfEnemiesToFightBoss;
    }

    private void Update()
    {
        var enemiesBeaten = GameService.BattlesManager.enemiesBeatenCounter;
        var isBossFight = BattleService.BattleController.IsBossFight;

        timer.SetActive(isBossFight);
        button.SetActive(numberOfEnemiesToBeat <= enemiesBeaten && !isBossFight);
        counter.SetActive(numberOfEnemiesToBeat > enemiesBeaten && !isBossFight);
    }
}
