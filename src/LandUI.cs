/*
 * Owns a land's currency particle systems. Start registers each system with its attractor and
 * OnDestroy removes them again, so the attractors keep no destroyed systems. Coins, premium
 * currency and XP each emit from their own world system, and other currencies emit nothing. The
 * canvas variant first moves the canvas coin system to a start position.
 */
using UnityEngine;

public class LandUI : MonoBehaviour
{
	public Transform herobarContainer;
	public RectTransform panelsContainer;
	public ParticleAttractor worldspaceCoinsAttractor;
	public ParticleAttractor uiCoinsAttractor;
	public ParticleAttractor uiXpAttractor;
	public ParticleAttractor uiPremiumAttractor;
	public ParticleSystem coinsParticles;
	public ParticleSystem canvasCoinsParticles;
	public ParticleSystem xpParticles;
	public ParticleSystem premiumParticles;

	private void Start()
	{
		// Coin particles go to the UI attractor and canvas coin particles go to the world-space
		// attractor.
		uiCoinsAttractor.particleSystems.Add(coinsParticles);
		worldspaceCoinsAttractor.particleSystems.Add(canvasCoinsParticles);
		uiPremiumAttractor.particleSystems.Add(premiumParticles);
		uiXpAttractor.particleSystems.Add(xpParticles);
	}

	private void OnDestroy()
	{
		uiCoinsAttractor.particleSystems.Remove(coinsParticles);
		worldspaceCoinsAttractor.particleSystems.Remove(canvasCoinsParticles);
		uiPremiumAttractor.particleSystems.Remove(premiumParticles);
		uiXpAttractor.particleSystems.Remove(xpParticles);
	}

	public void EmitCurrencyParticles(Currency currency)
	{
		// The count is a fixed 10 for every currency.
		int number = GetNumberOfCoins(currency);

		EmitCurrencyParticles(currency, number);
	}

	private void EmitCurrencyParticles(Currency currency, int number)
	{
		if (currency == Currency.COINS)
		{
			coinsParticles.Emit(number);
		}
		else if (currency == Currency.PREMIUM_CURRENCY)
		{
			premiumParticles.Emit(number);
		}
		else if (currency == Currency.XP)
		{
			xpParticles.Emit(number);
		}
	}

	public void EmitCurrencyParticlesUI(Currency currency, int number, Vector3 startPosition)
	{
		if (canvasCoinsParticles != null)
		{
			canvasCoinsParticles.transform.position = startPosition;
		}

		if (currency == Currency.COINS)
		{
			canvasCoinsParticles.Emit(number);
		}
		else
		{
			// Only coins have a canvas system; other currencies throw, after the position has
			// already been moved.
			throw new System.ArgumentException($"No particles for canvas for currency: {currency}");
		}
	}

	private int GetNumberOfCoins(Currency currency)
	{
		return 10;
	}
}
