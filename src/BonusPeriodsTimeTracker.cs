/*
 * Applies an EffectsBundle for each period that has started and not expired, and holds future
 * periods in pendingPeriods. Update moves a pending period over once it starts. It also unapplies
 * and drops each applied bundle once its period expires. RemoveAllBonusPeriodBonuses undoes
 * everything, so the manager can reapply from scratch.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BonusPeriodsTimeTracker : VelravexBehaviour
{
	public DateTime? BattleBonusDamageEndTime;

	private List<KeyValuePair<BonusPeriod, EffectsBundle>> currentEffects = new List<KeyValuePair<BonusPeriod, EffectsBundle>>();

	private List<BonusPeriod> pendingPeriods = new List<BonusPeriod>();

	/// <summary>
	/// Extends from currentTime while it is still in the future, otherwise from now; for example, a
	/// timer ending in 30 minutes with bonusHours 2 ends 2.5 hours from now.
	/// </summary>
	private DateTime GetEndTime(DateTime? currentTime, int bonusHours)
	{
		return (IsTimerRunning(currentTime) ? currentTime : new DateTime?(DateTime.Now)).Value.AddHours(bonusHours);
	}

	/// <summary>
	/// A null time, or one already in the past, counts as not running.
	/// </summary>
	public static bool IsTimerRunning(DateTime? time)
	{
		if (time.HasValue)
		{
			DateTime? dateTime = time;
			DateTime now = DateTime.Now;
			return dateTime.GetValueOrDefault() >= now;
		}
		return false;
	}

	/// <summary>
	/// Expired periods are ignored; the bundle is applied to effectTarget and stored with its
	/// period, so it can be undone later.
	/// </summary>
	public void StartBonusPeriod(BonusPeriod period)
	{
		if (!period.IsExpired() && period.IsStarted())
		{
			EffectsBundle.EffectModel effect = new EffectsBundle.EffectModel(period.effectType, period.bonus, period.effectTarget);
			EffectsBundle effectsBundle = new EffectsBundle();
			effectsBundle.AddEffect(effect);
			effectsBundle.Apply(period.effectTarget);
			currentEffects.Add(new KeyValuePair<BonusPeriod, EffectsBundle>(period, effectsBundle));
		}
		else if (!period.IsExpired())
		{
			pendingPeriods.Add(period);
		}
	}

	private void Update()
	{
		// Iterates backwards so RemoveAt skips no item; an expired pending period passed to
		// StartBonusPeriod is simply dropped.
		for (int i = pendingPeriods.Count - 1; i >= 0; i--)
		{
			BonusPeriod pending = pendingPeriods[i];
			if (pending.IsExpired() || pending.IsStarted())
			{
				pendingPeriods.RemoveAt(i);
				StartBonusPeriod(pending);
			}
		}
		currentEffects.RemoveAll(CheckEffect);
	}

	/// <summary>
	/// Unapplies as a side effect of the RemoveAll predicate, so each expired bundle is undone once
	/// as it leaves the list.
	/// </summary>
	private bool CheckEffect(KeyValuePair<BonusPeriod, EffectsBundle> pair)
	{
		if (pair.Key.IsExpired())
		{
			pair.Value.Unapply();
			return true;
		}
		return false;
	}

	/// <summary>
	/// A null end time counts as not elapsed.
	/// </summary>
	public bool HasTimeElapsed(DateTime? endTime)
	{
		if (endTime.HasValue)
		{
			DateTime? dateTime = endTime;
			DateTime now = DateTime.Now;
			return (dateTime.HasValue ? new TimeSpan?(dateTime.GetValueOrDefault() - now) : null).Value.TotalSeconds < 0.0;
		}
		return false;
	}

	public void RemoveAllBonusPeriodBonuses()
	{
		currentEffects.ForEach(delegate(KeyValuePair<BonusPeriod, EffectsBundle> e)
		{
			e.Value.Unapply();
		});
		currentEffects.Clear();
		pendingPeriods.Clear();
	}
}
