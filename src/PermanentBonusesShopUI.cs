/*
 * Creates one card per permanent bonus from the manager and refreshes all of them when the manager
 * raises OnPermaBonusApplied. Each time the panel is enabled, it scrolls to the last unlocked
 * card. The event subscription made in Awake is removed in OnDestroy.
 */
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Velravex;

public class PermanentBonusesShopUI : MonoBehaviour
{
    private const int CARDS_SPACING = 28;
    public Transform container;
    public PermamentBonusCard bonusCardPrefab;
    private readonly List<PermamentBonusCard> bonusesCards = new List<PermamentBonusCard>();
    public ScrollRect scroll;

    void Awake()
    {
        GameService.PermanentBonusesManager.OnPermaBonusApplied += OnTierBought;
        List<PermanentBonus> bonuses = GameService.PermanentBonusesManager.bonuses;
        for (int i = 0; i < bonuses.Count; i++)
        {
            PermamentBonusCard item = Instantiate(bonusCardPrefab, container, false);
            item.Init(bonuses[i], i);
            bonusesCards.Add(item);
        }
    }

    private void OnEnable()
    {
       CenterScroll();
    }

    private void OnDestroy()
    {
        GameService.PermanentBonusesManager.OnPermaBonusApplied -= OnTierBought;
    }

    private void OnTierBought()
    {
        // Every card is refreshed, since buying one tier can unlock the next card as well as mark
        // this one bought.
        bonusesCards.ForEach(c => c.RefreshView());
    }

    void CenterScroll()
    {
        var lastCard = bonusesCards.FindLast(c => !c.IsLocked());
        int lastCardIndex = bonusesCards.FindIndex(c => c == lastCard);
        // Example: card width 200, spacing 28, last unlocked index 3 gives (200 + 28) * 2 = 456,
        // so the content moves left by 456 and the card before the target stays in view.
        float scrollX = ((lastCard.transform as RectTransform).rect.width + CARDS_SPACING) * (lastCardIndex - 1);

        scroll.content.anchoredPosition = new Vector2(-scrollX, scroll.content.anchoredPosition.y);
    }
}
