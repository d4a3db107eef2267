/*
 * Represents a timed multiplier for one effect type and target. The dates are stored as
 * startString and endString, and their parsed DateTime values are cached lazily in the
 * non-serialized start and end fields. Start and End parse on first read, while the End setter,
 * AddMinutes(int) and the constructor keep each string in step with its cache. The query methods
 * compare against DateTime.Now, so their results change over time.
 */
using System;

[Serializable]
public class BonusPeriod
{
	public string startString;

	public string endString;

	/// <summary>
	/// Not serialized, so after deserialization the cache is empty and Start reparses startString
	/// on its first access.
	/// </summary>
	[NonSerialized]
	private DateTime? start;

	[NonSerialized]
	private DateTime? end;

	public float bonus;

	public BonusType type;

	public EffectsBundle.EffectTypes effectType;

	public int effectTarget;

	public DateTime Start
	{
		get
		{
			if (!start.HasValue)
			{
				start = NumberFormatter.DateFromString(startString);
			}
			return start.Value;
		}
	}

	public DateTime End
	{
		get
		{
			if (!end.HasValue)
			{
				end = NumberFormatter.DateFromString(endString);
			}
			return end.Value;
		}
		set
		{
			end = value;
			endString = NumberFormatter.DateToString(end);
		}
	}

	/// <summary>
	/// Only the strings are set here, so Start and End parse them back on first read; effectTarget
	/// defaults to int.MaxValue and type to SHOP.
	/// </summary>
	public BonusPeriod(DateTime start, DateTime end, float bonus, EffectsBundle.EffectTypes effectType, int effectTarget = int.MaxValue, BonusType type = BonusType.SHOP)
	{
		startString = NumberFormatter.DateToString(start);
		endString = NumberFormatter.DateToString(end);
		this.bonus = bonus;
		this.type = type;
		this.effectType = effectType;
		this.effectTarget = effectTarget;
	}

	public string RemainingTime()
	{
		return NumberFormatter.FormatTime(End - DateTime.Now);
	}

	/// <summary>
	/// Changes this period in place, unlike the float overload below, which returns a shifted copy
	/// and leaves this one unchanged.
	/// </summary>
	public void AddMinutes(int minutes)
	{
		end = End.AddMinutes(minutes);
		endString = NumberFormatter.DateToString(end);
	}

	/// <summary>
	/// Orders the two periods by Start, with a tie making bonusPeriod the earlier one, then reports
	/// overlap when the earlier one ends at or after the later one starts. Touching ends count, so
	/// 10:00–11:00 and 11:00–12:00 intersect. Periods whose effectTarget or effectType differ never
	/// intersect.
	/// </summary>
	public bool Intersects(BonusPeriod bonusPeriod)
	{
		BonusPeriod earlier = ((!((Start - bonusPeriod.Start).TotalSeconds < 0.0)) ? bonusPeriod : this);
		BonusPeriod later = ((earlier == this) ? bonusPeriod : this);
		return earlier.End >= later.Start && effectTarget == bonusPeriod.effectTarget && effectType == bonusPeriod.effectType;
	}

	public bool IsActive()
	{
		return IsStarted() && !IsExpired();
	}

	public bool IsExpired()
	{
		return End < DateTime.Now;
	}

	public bool IsStarted()
	{
		return Start <= DateTime.Now;
	}

	public override string ToString()
	{
		return "<" + Start + ", " + End + "> (" + NumberFormatter.FormatTime(End - Start) + ") x" + bonus;
	}

	/// <summary>
	/// Equality and hash use only the two date strings, so periods with the same bounds but a
	/// different bonus or effect compare equal; List.Remove on rawBonusPeriods matches through
	/// this.
	/// </summary>
	public override bool Equals(object obj)
	{
		BonusPeriod bonusPeriod = obj as BonusPeriod;
		return bonusPeriod != null && bonusPeriod.startString == startString && bonusPeriod.endString == endString;
	}

	public override int GetHashCode()
	{
		return (startString ?? "").GetHashCode() + 2 * (endString ?? "").GetHashCode();
	}

	public BonusPeriod AddMinutes(float minutes)
	{
		return new BonusPeriod(Start.AddMinutes(minutes), End.AddMinutes(minutes), bonus, effectType, effectTarget, type);
	}

	public string GetBonusString()
	{
		return NumberFormatter.FormatTime(End - DateTime.Now) + " x" + bonus + "\n";
	}

	public BonusPeriod WithStartTime(DateTime startTime)
	{
		return new BonusPeriod(startTime, End, bonus, effectType, effectTarget, type);
	}

	public static BonusPeriod NoBonusEndingWith(BonusPeriod period)
	{
		return NoBonusElement(period.Start, period.effectType, period.effectTarget, period.type);
	}

	/// <summary>
	/// Builds a zero-bonus period running from DateTime.MinValue up to end, used as a leading
	/// placeholder before the first real period.
	/// </summary>
	public static BonusPeriod NoBonusElement(DateTime end, EffectsBundle.EffectTypes effectType, int effectTarget = int.MaxValue, BonusType type = BonusType.SHOP)
	{
		return new BonusPeriod(DateTime.MinValue, end, 0f, effectType, effectTarget, type);
	}
}
