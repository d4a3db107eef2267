/*
 * Shows one battle slot by id, mirroring the slot vault's locked, unlocked and premium state, and
 * accepts dropped battle cards. A drop on an empty unlocked slot moves the card and its unit here.
 * A drop on an occupied slot merges the two cards when the units bar allows it, and otherwise
 * swaps them. The slot that the vault reports as first available also shows the chest spawn timer.
 * Clicking that timer speeds up the chest spawner, limited by a local cooldown that Update counts
 * down.
 */
using UnityEngine.EventSystems;
using UnityEngine;
using Velravex;
using UnityEngine.Purchasing;
using TMPro;
using UnityEngine.UI;

public class InventorySlot : MonoBehaviour, IDropHandler
{
    public int id;
    public GameObject itemContainer;
    public Image lockedImage;
    public Image unlockedImage;
    public Image lockedPremiumImage;
    public GameObject chestTimerContainer;
    public TextMeshProUGUI chestTimerText;
    public Image chestTimerFill;
    public GameObject chestTimePrefab;
    /// <summary>
    /// Seconds left before the timer may be clicked again; Update keeps lowering it, so it goes
    /// negative once clicks are allowed.
    /// </summary>
    float speedUpCooldown = 0;

    void Start()
    {
        UpdateView();
        // Set after Start, so the first timer click must also wait a full cooldown.
        speedUpCooldown = GameService.GameConfig.speedUpCooldownTime;
    }

    void Update()
    {
        // Checked every frame, so the timer moves to whichever slot becomes first available and is
        // hidden on all the others.
        ShowChestTimer(GameService.BattleSlotScratchVault.GetFirstAvailableSlotIndex() == id);

        if (chestTimerContainer.activeSelf)
            UpdateChestTimer();

        speedUpCooldown -= Time.deltaTime;
    }

    public void OnDrop(PointerEventData eventData)
    {
        if (!IsUnlocked())
            return;

        BattleUnitsBar unitsBar = BattleService.BattleController.unitsBar;
        BattleCard draggedCard = unitsBar.draggedCard;
        
        if (!IsOccupied())
        {
            // Reparents the dragged card's object under this slot.
            draggedCard.transform.SetParent(transform);

            GameService.BattleSlotScratchVault.SwapSlots(draggedCard.cardSlotId, id);

            // After the swap, both the unit found for this slot id and the dragged card are given
            // this slot's id.
            BattleService.UnitSpawner.GetUnitBySlotId(id).cardSlotId = draggedCard.cardSlotId = id;
        }
        else
        {
            // Dropping a card back on its own slot does nothing, and the spell spawn area is left
            // as it is.
            if (draggedCard.cardSlotId == id)
                return;

            if (unitsBar.CanBeMerged(draggedCard.cardSlotId, id))
                unitsBar.MergeCards(draggedCard.cardSlotId, id);
            else
                GameService.BattleSlotScratchVault.SwapSlots(draggedCard.cardSlotId, id);
        }

        BattleService.BattleController.HideSpellSpawnArea();
    }

    private bool IsOccupied()
    {
        return !GameService.BattleSlotScratchVault.slots[id].IsEmpty();
    }

    public bool IsUnlocked()
    {
        return GameService.BattleSlotScratchVault.IsSlotUnlocked(id);
    }

    private bool IsPremiumSlot()
    {
        return GameService.BattleSlotScratchVault.IsPremiumSlot(id);
    }

    public void UpdateView()
    {
        lockedImage.gameObject.SetActive(!IsUnlocked());
        unlockedImage.gameObject.SetActive(IsUnlocked());
        // A locked premium slot shows this image together with the general locked image.
        lockedPremiumImage.gameObject.SetActive(IsPremiumSlot() && !IsUnlocked());
    }

    private void ShowChestTimer(bool show)
    {
        chestTimerContainer.SetActive(show);
    }

    private void UpdateChestTimer()
    {
        chestTimerText.SetText(GameService.BattleChestSpawner.GetTimeToNextChest().ToString("0"));
        // The normalized progress goes straight into the image's 0 to 1 fill.
        chestTimerFill.fillAmount = GameService.BattleChestSpawner.GetNormalizedProgressToNextChest();
    }

    public void OnTimerClicked()
    {
        if (speedUpCooldown > 0)
            return;

        speedUpCooldown = GameService.GameConfig.speedUpCooldownTime;

        // The return value is the number of seconds the spawner took off, and it is shown as
        // floating text below.
        float removedTime = GameService.BattleChestSpawner.SpeedUpTimer();

        chestTimerContainer.transform.DODefaultPunchScale(0.2f);

        // Example: 5 removed seconds are shown as "-5s".
        FloatingTextUI.Spawn(chestTimePrefab, this.transform, $"-{removedTime}s");
    }

    public void OnPremiumSlotClicked()
    {
        UnlockSlotPopup.CreateUnlockSlotPopup().clickedSlotId = id;
    }
}
