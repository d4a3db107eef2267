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

	public List<BonusPeriod> GetBonusPeriodList(EffectsBundle.EffectTypes effectType, float offlineDuration)
	{
		System.DateTime now = System.DateTime.Now;
		System.DateTime start = now.AddSeconds(0f - offlineDuration);
		List<BonusPeriod> list = bonusPeriods.FindAll((BonusPeriod p) => p.effectType == effectType && p.End >= start);
		List<BonusPeriod> list2 = new List<BonusPeriod>();
		if (list.IsNullOrEmpty())
		{
			list2.Add(BonusPeriod.NoBonusElement(start, EffectsBundle.EffectTypes.DpsBonus));
			list2.Add(new BonusPeriod(start, now, 1f, EffectsBundle.EffectTypes.DpsBonus));
			return list2;
		}
		FixFirstElement(list, start);
		list.Insert(0, BonusPeriod.NoBonusEndingWith(list[0]));
		list2.AddRange(FillPeriodGaps(now, list));
		return list2;
	}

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

	public BonusPeriod GetActiveBonusPeriod(float bonus, BonusType type, EffectsBundle.EffectTypes effectType)
	{
		return rawBonusPeriods.Find((BonusPeriod period) => Mathf.Approximately(period.bonus, bonus) && period.IsActive() && period.type == type && period.effectType == effectType);
	}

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

	public void RemoveBonusPeriod(BonusPeriod period)
	{
		rawBonusPeriods.Remove(period);
		List<BonusPeriod> list = new List<BonusPeriod>(rawBonusPeriods);
		bonusPeriods.Clear();
		rawBonusPeriods.Clear();
		list.ForEach(StartBonusPeriod);
		ReapplyBonusPeriods();
	}

	public void ApplySnapshot(BonusPeriodsManagerSnapshot snapshot)
	{
		System.DateTime earliestDate = System.DateTime.Now.AddSeconds(-GameService.GameConfig.maxOfflineTime);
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

	public void ReapplyBonusPeriods()
	{
		timer.RemoveAllBonusPeriodBonuses();
		bonusPeriods.ForEach(delegate(BonusPeriod b)
		{
			timer.StartBonusPeriod(b);
		});
	}

	private void HandleIntersection(BonusPeriod period)
	{
		List<BonusPeriod> list = IntersectingPeriods(period);
		List<System.DateTime> list2 = FindTimePoints(list);
		bonusPeriods.RemoveAll((BonusPeriod b) => b.Intersects(period));
		for (int i = 0; i < list2.Count - 1; i++)
		{
			System.DateTime startPoint = list2[i];
			System.DateTime endPoint = list2[i + 1];
			List<BonusPeriod> list3 = list.FindAll((BonusPeriod p) => p.Start <= startPoint && p.End >= endPoint);
			if (list3.Count > 0)
			{
				float bonus = list3.Aggregate(1f, (float acc, BonusPeriod p) => acc * p.bonus);
				bonusPeriods.Add(new BonusPeriod(startPoint, endPoint, bonus, list3[0].effectType, list3[0].effectTarget, list3[0].type));
			}
		}
	}

	private List<BonusPeriod> IntersectingPeriods(BonusPeriod period)
	{
		List<BonusPeriod> list = bonusPeriods.FindAll((BonusPeriod b) => b.Intersects(period));
		list.Add(period);
		return list;
	}

	private List<System.DateTime> FindTimePoints(List<BonusPeriod> allPeriods)
	{
		List<System.DateTime> list = allPeriods.Select((BonusPeriod bonus) => bonus.Start).ToList();
		list.AddRange(allPeriods.Select((BonusPeriod bonus) => bonus.End));
		List<System.DateTime> list2 = list.Distinct().ToList();
		list2.Sort();
		return list2;
	}

	private List<BonusPeriod> FillPeriodGaps(System.DateTime now, List<BonusPeriod> bonusPeriods)
	{
		List<BonusPeriod> list = new List<BonusPeriod>();
		for (int i = 0; i < bonusPeriods.Count; i++)
		{
			BonusPeriod bonusPeriod = bonusPeriods[i];
			BonusPeriod bonusPeriod2 = ((i != bonusPeriods.Count - 1) ? bonusPeriods[i + 1] : new BonusPeriod(bonusPeriod.End, now, 1f, EffectsBundle.EffectTypes.DpsBonus));
			list.Add(bonusPeriod);
			if (bonusPeriod.End != bonusPeriod2.Start && (bonusPeriod2.Start - bonusPeriod.End).TotalSeconds >= 1.0)
			{
				list.Add(new BonusPeriod(bonusPeriod.End, bonusPeriod2.Start, 1f, bonusPeriod.effectType));
			}
		}
		FixLastPeriodItem(now, list);
		return list;
	}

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

	public BonusPeriod GetActiveBonusPeriod()
	{
		return bonusPeriods.Find((BonusPeriod b) => b.IsActive());
	}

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
