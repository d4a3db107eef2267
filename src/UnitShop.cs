/*
 * Builds one shop card per unit in the vault and refreshes their damage text whenever the DPS
 * bonus changes. It also scrolls so the last unlocked card is in view. CreateUnitShop must fill
 * cards before Start runs CenterScroll, which needs at least one unlocked card.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class UnitShop : MonoBehaviour
{
	private const int CARDS_SPACING = 28;

	public Transform container;

	public GameObject shopCardPrefab;

	public ScrollRect scroll;

	public CanvasGroup canvasGroup;

	private List<UnitShopCard> cards = new List<UnitShopCard>();

	private void Start()
	{
		CenterScroll();
		GameService.DpsBonusController.OnDpsBonusChanged += OnUnitsDpsChanged;
	}

	private void OnDestroy()
	{
		// Unsubscribes so the controller stops calling a destroyed shop.
		GameService.DpsBonusController.OnDpsBonusChanged -= OnUnitsDpsChanged;
	}

	private void OnUnitsDpsChanged()
	{
		cards.ForEach(delegate(UnitShopCard c)
		{
			c.UpdateDmgText();
		});
	}

	public void CreateUnitShop()
	{
		foreach (Unit unit in GameService.UnitVault.units)
		{
			UnitShopCard card = UnityEngine.Object.Instantiate(shopCardPrefab, container, false).GetComponent<UnitShopCard>();
			card.Init(unit);
			cards.Add(card);
		}
	}

	public void SetUnitShopVisible(bool isVisible)
	{
		canvasGroup.interactable = isVisible;
		canvasGroup.blocksRaycasts = isVisible;
		canvasGroup.alpha = isVisible ? 1 : 0;
	}

	/// <summary>
	/// Shifts the content left by one card width plus spacing for each card before the target,
	/// minus one step; for example, 200-wide cards with the target at index 3 give x = 228 * 2 =
	/// 456.
	/// </summary>
	private void CenterScroll()
	{
		UnitShopCard lastUnlockedUnitShopCard = cards.FindLast((UnitShopCard c) => !c.IsLocked());
		int index = cards.FindIndex((UnitShopCard c) => c == lastUnlockedUnitShopCard);
		float cardStep = (lastUnlockedUnitShopCard.transform as RectTransform).rect.width + CARDS_SPACING;
		float x = cardStep * (index - 1);
		scroll.content.anchoredPosition = new Vector2(0f - x, scroll.content.anchoredPosition.y);
	}

	/// <summary>
	/// Find returns null when no card has this id, so reading unitBuyer then throws.
	/// </summary>
	public UnitBuyer GetCardUnitBuyer(UnitID unitId)
	{
		return cards.Find((UnitShopCard c) => c.id == unitId).unitBuyer;
	}
}
