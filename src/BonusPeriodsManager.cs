/*
 * Keeps two lists: rawBonusPeriods holds periods as they were started and is what snapshots save,
 * while bonusPeriods holds a split version. In it, overlapping periods of the same type and target
 * are cut at their boundaries and their bonuses multiplied. Each added period goes through
 * StartBonusPeriod, which then calls ReapplyBonusPeriods to restart the tracker from bonusPeriods.
 * Removal, snapshot loading and time shifts clear both lists and replay the raw periods.
 * GetBonusPeriodList builds a gap-free timeline of a past window for one effect type.
 */
using System.Collections.Generic;
using System.Linq;
using QuickEngine.Extensions;
using UnityEngine;

public class BonusPeriodsManager : VelravexBehaviour
{
	public BonusPeriodsTimeTracker timer;

	[HideInInspector]
	public float chestBonusValueMultiplier = 1f;

	public List<BonusPeriod> rawBonusPeriods = new List<BonusPeriod>();

	private List<BonusPeriod> bonusPeriods = new List<BonusPeriod>();

	public BonusPeriodsManagerSnapshot TakeSnapshot()
	{
		return new BonusPeriodsManagerSnapshot(this);
	}

	/// <summary>
	/// The window runs from offlineDuration seconds before now up to now; when nothing matches, the
	/// result is a zero-bonus placeholder plus one 1x period covering the whole window.
	/// </summary>
	public List<BonusPeriod> GetBonusPeriodList(EffectsBundle.EffectTypes effectType, float offlineDuration)
	{
		System.DateTime now = System.DateTime.Now;
		System.DateTime start = now.AddSeconds(0f - offlineDuration);
		// Keeps periods of this type that end at or after the window start, in bonusPeriods order,
		// which follows the order in which pieces were added.
		List<BonusPeriod> found = bonusPeriods.FindAll((BonusPeriod p) => p.effectType == effectType && p.End >= start);
		List<BonusPeriod> result = new List<BonusPeriod>();
		if (found.IsNullOrEmpty())
		{
			result.Add(BonusPeriod.NoBonusElement(start, EffectsBundle.EffectTypes.DpsBonus));
			result.Add(new BonusPeriod(start, now, 1f, EffectsBundle.EffectTypes.DpsBonus));
			return result;
		}
		// After FixFirstElement the list begins at the window start, and the inserted placeholder
		// runs from DateTime.MinValue up to that first Start.
		FixFirstElement(found, start);
		found.Insert(0, BonusPeriod.NoBonusEndingWith(found[0]));
		result.AddRange(FillPeriodGaps(now, found));
		return result;
	}

	/// <summary>
	/// A first period that began before the window is clipped to start at the window start;
	/// otherwise a 1x filler is put from the window start to that period's Start. Example: with the
	/// window starting at 12:00, a first period of 11:30–13:00 becomes 12:00–13:00, and one of
	/// 12:20–13:00 gets a 12:00–12:20 filler at 1x.
	/// </summary>
	private static void FixFirstElement(List<BonusPeriod> filteredList, System.DateTime start)
	{
		BonusPeriod bonusPeriod = filteredList[0];
		BonusPeriod item;
		if (filteredList[0].Start < start)
		{
			item = bonusPeriod.WithStartTime(start);
			filteredList.Remove(bonusPeriod);
			filteredList.Insert(0, item);
		}
		else
		{
			item = new BonusPeriod(start, bonusPeriod.Start, 1f, bonusPeriod.effectType);
			filteredList.Insert(0, item);
		}
	}

	/// <summary>
	/// Searches the raw list rather than the split one, so it matches the bonus as started;
	/// Mathf.Approximately absorbs float rounding in that comparison.
	/// </summary>
	public BonusPeriod GetActiveBonusPeriod(float bonus, BonusType type, EffectsBundle.EffectTypes effectType)
	{
		return rawBonusPeriods.Find((BonusPeriod period) => Mathf.Approximately(period.bonus, bonus) && period.IsActive() && period.type == type && period.effectType == effectType);
	}

	/// <summary>
	/// Goes into the raw list first; when it overlaps any split piece, HandleIntersection rebuilds
	/// the overlap instead of appending the period directly.
	/// </summary>
	public void StartBonusPeriod(BonusPeriod period)
	{
		rawBonusPeriods.Add(period);
		if (!bonusPeriods.TrueForAll((BonusPeriod b) => !b.Intersects(period)))
		{
			HandleIntersection(period);
		}
		else
		{
			bonusPeriods.Add(period);
		}
		ReapplyBonusPeriods();
	}

	/// <summary>
	/// Removal matches on dates only through BonusPeriod.Equals; both lists are then rebuilt from
	/// the remaining raw periods, and StartBonusPeriod re-adds each one to the raw list.
	/// </summary>
	public void RemoveBonusPeriod(BonusPeriod period)
	{
		rawBonusPeriods.Remove(period);
		List<BonusPeriod> remaining = new List<BonusPeriod>(rawBonusPeriods);
		bonusPeriods.Clear();
		rawBonusPeriods.Clear();
		remaining.ForEach(StartBonusPeriod);
		ReapplyBonusPeriods();
	}

	public void ApplySnapshot(BonusPeriodsManagerSnapshot snapshot)
	{
		// Periods that ended longer ago than the maximum offline time are dropped on load.
		System.DateTime earliestDate = System.DateTime.Now.AddSeconds(-GameService.GameConfig.maxOfflineTime);
		// A saved multiplier of zero or below resets to 1.
		if (snapshot.chestLootBonusMultiplier > 0f)
		{
			chestBonusValueMultiplier = snapshot.chestLootBonusMultiplier;
		}
		else
		{
			chestBonusValueMultiplier = 1f;
		}
		if (snapshot.rawBonusPeriods != null)
		{
			bonusPeriods.Clear();
			rawBonusPeriods.Clear();
			snapshot.rawBonusPeriods.ToList().FindAll((BonusPeriod period) => period.End > earliestDate).ForEach(StartBonusPeriod);
		}
		timer.BattleBonusDamageEndTime = NumberFormatter.DateFromString(snapshot.battleBonusDamageEndTime);
	}

	/// <summary>
	/// Shifts every raw period earlier by minutes, and a negative value shifts later, by replaying
	/// shifted copies, since AddMinutes(float) leaves the originals unchanged.
	/// </summary>
	public void ReverseBonusPeriodsBy(float minutes)
	{
		List<BonusPeriod> list = new List<BonusPeriod>(rawBonusPeriods);
		bonusPeriods.Clear();
		rawBonusPeriods.Clear();
		list.ForEach(delegate(BonusPeriod p)
		{
			StartBonusPeriod(p.AddMinutes(0f - minutes));
		});
		ReapplyBonusPeriods();
	}

	/// <summary>
	/// Clears every applied and pending effect on the tracker, then hands it each split piece; the
	/// tracker applies active pieces and queues future ones.
	/// </summary>
	public void ReapplyBonusPeriods()
	{
		timer.RemoveAllBonusPeriodBonuses();
		bonusPeriods.ForEach(delegate(BonusPeriod b)
		{
			timer.StartBonusPeriod(b);
		});
	}

	/// <summary>
	/// Gathers the overlapping pieces plus the new period and removes those pieces. It then
	/// rebuilds one piece for each interval between consecutive boundary times that some period
	/// fully covers, multiplying the bonuses of all covering periods. Example: 10–12 at x2 and a
	/// new 11–13 at x3 give 10–11 x2, 11–12 x6 and 12–13 x3. Intervals that no period covers are
	/// left out.
	/// </summary>
	private void HandleIntersection(BonusPeriod period)
	{
		List<BonusPeriod> periods = IntersectingPeriods(period);
		List<System.DateTime> timePoints = FindTimePoints(periods);
		bonusPeriods.RemoveAll((BonusPeriod b) => b.Intersects(period));
		for (int i = 0; i < timePoints.Count - 1; i++)
		{
			System.DateTime startPoint = timePoints[i];
			System.DateTime endPoint = timePoints[i + 1];
			List<BonusPeriod> covering = periods.FindAll((BonusPeriod p) => p.Start <= startPoint && p.End >= endPoint);
			if (covering.Count > 0)
			{
				float bonus = covering.Aggregate(1f, (float acc, BonusPeriod p) => acc * p.bonus);
				bonusPeriods.Add(new BonusPeriod(startPoint, endPoint, bonus, covering[0].effectType, covering[0].effectTarget, covering[0].type));
			}
		}
	}

	private List<BonusPeriod> IntersectingPeriods(BonusPeriod period)
	{
		List<BonusPeriod> intersecting = bonusPeriods.FindAll((BonusPeriod b) => b.Intersects(period));
		intersecting.Add(period);
		return intersecting;
	}

	/// <summary>
	/// Deduplicates and sorts all starts and ends, so each consecutive pair of points forms one
	/// interval.
	/// </summary>
	private List<System.DateTime> FindTimePoints(List<BonusPeriod> allPeriods)
	{
		List<System.DateTime> points = allPeriods.Select((BonusPeriod bonus) => bonus.Start).ToList();
		points.AddRange(allPeriods.Select((BonusPeriod bonus) => bonus.End));
		List<System.DateTime> timePoints = points.Distinct().ToList();
		timePoints.Sort();
		return timePoints;
	}

	/// <summary>
	/// Walks the list in order and inserts a 1x filler wherever the next period starts at least one
	/// second after the current one ends; overlaps and shorter gaps add nothing. The last period is
	/// compared with an item starting at its own End, so no filler follows it here.
	/// </summary>
	private List<BonusPeriod> FillPeriodGaps(System.DateTime now, List<BonusPeriod> bonusPeriods)
	{
		List<BonusPeriod> filled = new List<BonusPeriod>();
		for (int i = 0; i < bonusPeriods.Count; i++)
		{
			BonusPeriod bonusPeriod = bonusPeriods[i];
			BonusPeriod next = ((i != bonusPeriods.Count - 1) ? bonusPeriods[i + 1] : new BonusPeriod(bonusPeriod.End, now, 1f, EffectsBundle.EffectTypes.DpsBonus));
			filled.Add(bonusPeriod);
			if (bonusPeriod.End != next.Start && (next.Start - bonusPeriod.End).TotalSeconds >= 1.0)
			{
				filled.Add(new BonusPeriod(bonusPeriod.End, next.Start, 1f, bonusPeriod.effectType));
			}
		}
		FixLastPeriodItem(now, filled);
		return filled;
	}

	/// <summary>
	/// If the last period ended before now, appends a 1x filler up to now; otherwise replaces it
	/// with a copy ending at now, which keeps bonus and effectType but takes the default target and
	/// type.
	/// </summary>
	private void FixLastPeriodItem(System.DateTime now, List<BonusPeriod> bonusPeriodsList)
	{
		BonusPeriod bonusPeriod = bonusPeriodsList.Last();
		if (bonusPeriod.End < now)
		{
			bonusPeriodsList.Add(new BonusPeriod(bonusPeriod.End, now, 1f, bonusPeriod.effectType));
			return;
		}
		bonusPeriodsList.Remove(bonusPeriod);
		BonusPeriod item = new BonusPeriod(bonusPeriod.Start, now, bonusPeriod.bonus, bonusPeriod.effectType);
		bonusPeriodsList.Add(item);
	}

	/// <summary>
	/// Returns the first active split piece of any effect type, or null if none is active.
	/// </summary>
	public BonusPeriod GetActiveBonusPeriod()
	{
		return bonusPeriods.Find((BonusPeriod b) => b.IsActive());
	}

	/// <summary>
	/// Joins the remaining-time text of each active raw period, one period per line.
	/// </summary>
	public string GetAllBonusPeriodsString()
	{
		string text = "";
		rawBonusPeriods.ForEach(delegate(BonusPeriod b)
		{
			if (b.IsActive())
			{
				text += b.GetBonusString();
			}
		});
		return text;
	}
}
