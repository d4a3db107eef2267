/*
 * Buys one unit of a given id into a battle slot, paying in coins or premium currency depending on
 * the shop price rules. When the purchase is refused, it shows a message giving the reason. Prices
 * come from the unit vault, and both the lock and the choice of currency come from
 * UnitShopPriceManager.
 */
using UnityEngine;


public class UnitBuyer
{
	public UnitID id { get; private set; }

	public UnitBuyer(UnitID id)
	{
		this.id = id;
	}

	/// <summary>
	/// Refusal messages are picked in order: locked first, then not enough currency, and otherwise
	/// lack of inventory space.
	/// </summary>
	public void Buy()
	{
		if (CanBuyItem())
		{
			BuyUnit();
		}
		else if (IsLockedForBuying())
		{
			InfoText.Show(GameService.GameConfig.translations.YouNeedToMergeUnitsText, InfoTextType.NEGATIVE);
		}
		else if (!CanAffordBuying())
		{
			InfoText.Show(string.Format(GameService.GameConfig.translations.YouNeedCashText, GetVisualCost()), InfoTextType.NEGATIVE);
		}
		else
		{
			InfoText.Show(GameService.GameConfig.translations.NoSpaceInInventoryText, InfoTextType.NEGATIVE);
		}
	}

	public bool IsLockedForBuying()
	{
		return GameService.UnitShopPriceManager.IsLockedForBuying(id);
	}

	public bool CanBuyItem()
	{
		return BattleService.BattleController.IsPlaying && !IsLockedForBuying() && CanAffordBuying() && GameService.BattleSlotScratchVault.IsAnySlotAvailable();
	}

	/// <summary>
	/// Checks only the currency this unit is priced in.
	/// </summary>
	private bool CanAffordBuying()
	{
		if (!IsBoughtWithPremium())
		{
			return GameService.Vault.Have(GetUnitCoinCost());
		}
		return GameService.PremiumCurrencyVault.Have(GetUnitPremiumCost());
	}

	public string GetVisualCost()
	{
		if (!IsBoughtWithPremium())
		{
			return NumberFormatter.FormatCoins(GetUnitCoinCost(), Currency.COINS);
		}
		return NumberFormatter.FormatNumber(GetUnitPremiumCost(), "premium");
	}

	private double GetUnitCoinCost()
	{
		return GameService.UnitVault.CalculateNextUpgradeCoinCost(id);
	}

	private int GetUnitPremiumCost()
	{
		return GameService.UnitVault.CalculateNextUpgradePremiumCost(id);
	}

	/// <summary>
	/// Only coin purchases call IncreaseBoughtAmount; premium purchases instead report the spend to
	/// analytics.
	/// </summary>
	private void BuyUnit()
	{
		if (IsBoughtWithPremium())
		{
			int unitPremiumCost = GetUnitPremiumCost();
			GameService.PremiumCurrencyVault.Add(-unitPremiumCost);
			AnalyticsManager.TrackPremiumCurrencySpend(unitPremiumCost, PremiumCurrencySpendPurpose.BUY_UNIT);
		}
		else
		{
			GameService.Vault.Add(-GetUnitCoinCost());
			GameService.UnitVault.IncreaseBoughtAmount(id);
		}
		// Depends on CanBuyItem having confirmed that a slot is free.
		GameService.BattleSlotScratchVault.AddUnitToSlot(id, GameService.BattleSlotScratchVault.GetFirstAvailableSlotIndex());
		AnalyticsManager.TrackOnboarding(EventName.FIRST_BUY_UNIT);
	}

	public bool IsBoughtWithPremium()
	{
		return GameService.UnitShopPriceManager.IsBoughtWithPremium(id);
	}
}
