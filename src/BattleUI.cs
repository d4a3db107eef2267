/*
 * Controls the battle screen. It switches between the units bar and the shop panels, forwards
 * button clicks to the battle controller and hosts the dev tools. After a battle it spawns a
 * dimming blocker and a victory or defeat screen, and subscribes to that screen's callbacks. Each
 * close, paid-reward or ad-reward path unsubscribes the callbacks and hides both the screen and
 * the blocker. Reward purchases spend premium currency at config costs. It also emits coin
 * particles, restarts the coin rain, and turns off canvas raycasts while a secondary scene is
 * loaded.
 */
using DG.Tweening;
using QuickEngine.Extensions;
using UnityEngine;
using UnityEngine.UI;


public class BattleUI : MonoBehaviour
{
    public BattleUnitsBar unitsBar;
    public UnitShop shop;
    public TimedBonusesShopUI timedBonusesShop;
    public PermanentBonusesShopUI permanentBonusShop;
    public IapShopUI iapShop;
    public CanvasGroup canvasGroup;
    // Serialize
    public BossResultAnimation victoryScreenPrefab;
    public BossResultAnimation lostScreenPrefab;

    // Dev Settings
    public InputField devHighestUnlockLevelField;
    public GameObject devContainer;

    public ActionOnClickElement screenBlocker;
    public ParticleSystem canvasCoinsParticles;
    public ParticleAttractor uiCoinsAttractor;
    public ParticleSystem coinRain;
    
    public BossButton bossButton;

    // Private
    private BossResultAnimation battleResult;
    private ActionOnClickElement backgroundDim;

    private void Start()
    {
        devContainer.SetActive(GameConfig.isDevBuild);
        // Registers the canvas coin particles with the attractor; OnDestroy removes them, so the
        // two calls stay paired.
        uiCoinsAttractor.particleSystems.Add(canvasCoinsParticles);
    }

    public void OnChangeHighestUnlockedLevelClick()
    {
        // The field holds a 1-based level while the vault stores it 0-based, so entering 5 stores
        // 4; int.Parse throws on non-numeric text.
        GameService.BattleSlotScratchVault.HighestUnlockedLevel = int.Parse(devHighestUnlockLevelField.text)-1;
    }

    public void OnChangeCurrentDotLevel()
    {
        var dotLevel = int.Parse(devHighestUnlockLevelField.text);
        // Entering 5 sets the counter to 3 before the win is forced.
        GameService.BattlesManager.bossesBeatenCounter = dotLevel - 2;
        BattleService.BattleController.Win();
    }

    public void OnDevAddTimedBonus()
    {
        GameService.DpsBonusController.RefreshBonusTime(GameService.GameConfig.timedDpsBonusAdMinutes);
        Debug.Log(GameService.BattleSlotScratchVault.GetUnitsDps().ToString());
    }

    /// <summary>
    /// Each panel handler activates one of the five views (units bar, unit shop, timed, permanent,
    /// IAP) and turns off the other four, so a new panel has to be handled in all of them.
    /// </summary>
    public void OnShopClicked()
    {
        unitsBar.gameObject.SetActive(false);
        shop.SetUnitShopVisible(true);
        timedBonusesShop.gameObject.SetActive(false);
        iapShop.gameObject.SetActive(false);
        permanentBonusShop.gameObject.SetActive(false);
    }

    public void OnBattleClicked()
    {
        unitsBar.gameObject.SetActive(true);
        shop.SetUnitShopVisible(false);
        timedBonusesShop.gameObject.SetActive(false);
        permanentBonusShop.gameObject.SetActive(false);
        iapShop.gameObject.SetActive(false);
    }

    public void OnTimedBoostsClicked()
    {
        unitsBar.gameObject.SetActive(false);
        shop.SetUnitShopVisible(false);
        timedBonusesShop.gameObject.SetActive(true);
        permanentBonusShop.gameObject.SetActive(false);
        iapShop.gameObject.SetActive(false);
    }

    public void OnPermanentBonusClicked()
    {
        permanentBonusShop.gameObject.SetActive(true);
        unitsBar.gameObject.SetActive(false);
        shop.SetUnitShopVisible(false);
        timedBonusesShop.gameObject.SetActive(false);
        iapShop.gameObject.SetActive(false);
    }

    public void OnIapShopClicked()
    {
        permanentBonusShop.gameObject.SetActive(false);
        unitsBar.gameObject.SetActive(false);
        shop.SetUnitShopVisible(false);
        timedBonusesShop.gameObject.SetActive(false);
        iapShop.gameObject.SetActive(true);
    }

    public void OnWorldClick()
    {
        GameService.SceneManager.ShowKingdom();
    }


    public void OnShowLogClick()
    {
        BattleService.BattleController.ShowLog();
    }

    public void OnWinBattleClick()
    {
        BattleService.BattleController.Win();
    }

    public void OnSpawnBoss()
    {
        BattleService.BattleController.StartBossFight();
    }

    public void OnSettingsClicked()
    {
        // Each settings click flips the dev panel in dev builds; in other builds it is always
        // hidden.
        devContainer.SetActive(GameConfig.isDevBuild && !devContainer.activeSelf);
        SettingsPopup.CreateSettingsPopup();
    }

    public void OnFortuneWheelClicked()
    {
        WheelOfFortunePopup.CreateWheelOfFortunePopup();
    }

    public void ShowResultScreen(double cashWon)
    {
        SpawnBackgroundDim();

        // The defeat prefab is used unless the battle is won.
        var resultPrefab = BattleService.BattleController.IsBattleWon ? victoryScreenPrefab : lostScreenPrefab;
        battleResult = Instantiate(resultPrefab, transform);
        battleResult.onCloseClicked += OnResultScreenCloseClicked;
        // The lost-screen reward handler is attached first; for a win it is swapped for the
        // won-screen handler, so only one reward handler stays attached.
        battleResult.onRewardClicked += OnLostScreenRewardClicked;

        if (BattleService.BattleController.IsBattleWon)
        {
            // The victory prefab has to carry a WinBossResultAnimation, because the result of the
            // as-cast is used directly.
            WinBossResultAnimation winAnimation = battleResult as WinBossResultAnimation;
            winAnimation.Init(cashWon);
            // A successful ad reward takes the free path, OnAdRewardResult, instead of the gem
            // payment.
            winAnimation.OnAdRewardSuccess += OnAdRewardResult;
            battleResult.onRewardClicked -= OnLostScreenRewardClicked;
            battleResult.onRewardClicked += OnWonScreenRewardClicked;
        }
    }

    private void SpawnBackgroundDim()
    {
        backgroundDim = Instantiate(screenBlocker, transform);
        backgroundDim.Show();
    }

    private void OnWonScreenRewardClicked()
    {
        var controller = BattleService.BattleController;
        var cashVault = GameService.PremiumCurrencyVault;
        var gameConfig = GameService.GameConfig;

        // Gems are spent only when the player can afford doubleBossRewardCost; otherwise the
        // not-enough-gems text appears and the result screen stays open.
        if (cashVault.Have(gameConfig.doubleBossRewardCost))
        {
            cashVault.Add(-gameConfig.doubleBossRewardCost);
            controller.OnWonScreenRewardClicked();
        }
        else
        {

            InfoText.Show(GameService.GameConfig.translations.NotEnoughGemsText, InfoTextType.NEGATIVE);
            return;
        }

        HideBattleResult();
    }

    private void OnLostScreenRewardClicked()
    {
        var controller = BattleService.BattleController;
        var cashVault = GameService.PremiumCurrencyVault;
        var gameConfig = GameService.GameConfig;

        // The same pay-or-warn rule applies, using extendBossTimerCost for the defeat screen's
        // reward.
        if (cashVault.Have(gameConfig.extendBossTimerCost))
        {
            cashVault.Add(-gameConfig.extendBossTimerCost);
            controller.OnLostScreenRewardClicked();
        }
        else
        {
            InfoText.Show(GameService.GameConfig.translations.NotEnoughGemsText, InfoTextType.NEGATIVE);
            return;
        }

        HideBattleResult();
    }

    private void OnAdRewardResult()
    {
        var controller = BattleService.BattleController;

        // After a lost battle an ad reward only closes the screen, with no controller call.
        if (controller.IsBattleWon)
        {
            controller.OnWonScreenRewardClicked();
        }

        HideBattleResult();
    }

    private void OnResultScreenCloseClicked()
    {
        // The screen is hidden first, then the controller is told which screen closed, based on
        // IsBattleWon.
        HideBattleResult();

        var controller = BattleService.BattleController;

        if (controller.IsBattleWon)
        {
            controller.OnWonScreenCloseClicked();
        }
        else
        {
            controller.OnLostScreenCloseClicked();
        }
    }

    private void HideBattleResult()
    {
        // Removes every handler ShowResultScreen may have added; removing a delegate that was
        // never added does nothing, so this serves both screen types.
        battleResult.onCloseClicked -= OnResultScreenCloseClicked;
        battleResult.onRewardClicked -= OnLostScreenRewardClicked;
        battleResult.onRewardClicked -= OnWonScreenRewardClicked;

        battleResult.OnAdRewardSuccess -= OnAdRewardResult;

        // Hide starts the screen's hide animation, and the screen destroys itself when that
        // animation completes.
        battleResult.Hide();

        backgroundDim.Hide();
    }

    private void OnDestroy()
    {
        uiCoinsAttractor.particleSystems.Remove(canvasCoinsParticles);
    }


    private void LateUpdate()
    {
        // Re-evaluated every frame, so this canvas takes no input while a secondary scene is
        // loaded.
        canvasGroup.blocksRaycasts = !GameService.SceneManager.isSecondarySceneLoaded;
    }

    public void EmitCoinsParticlesUI(Vector3 startPosition)
    {
        if (canvasCoinsParticles != null)
        {
            canvasCoinsParticles.transform.position = startPosition;
        }

        // Emits 15 particles from the given world position.
        canvasCoinsParticles.Emit(15);
    }


    public void StartCoinRainParticles(float time)
    {
        // If rain is already playing, it is stopped and restarted with the new duration once all
        // particles have finished, because Unity does not accept a duration change on a playing
        // system.
        if (coinRain.isPlaying)
        {
            StartCoroutine(WaitForCoinRainParticlesToStop(time));
            return;
        }

        var main = coinRain.main;
        main.duration = time;
        coinRain.Play();
    }

    private System.Collections.IEnumerator WaitForCoinRainParticlesToStop(float time)
    {
        coinRain.Stop();
        yield return new WaitWhile(() => coinRain.isPlaying);
        SetCoinRainParticleDuration(time);
    }

    private void SetCoinRainParticleDuration(float time)
    {
        var main = coinRain.main;
        main.duration = time;
        coinRain.Play();
    }
}
