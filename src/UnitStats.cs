/*
 * Serializable unit stats; UpdateStats fills hp and damage from the base values, and user units
 * are also scaled by the current DPS bonus.
 */
using System;
using UnityEngine;


[Serializable]
public class UnitStats
{
	public UnitAttackType attackType;

	[Header("Ranges")]
	public float viewRange;

	[HideInInspector]
	public float attackRange;

	[Header("Hp")]
	public double baseHp;

	[HideInInspector]
	public double hp;

	[HideInInspector]
	public double maxHp;

	[Header("Damage")]
	public double baseDamage;

	public double dps;

	[HideInInspector]
	public double damage;

	[HideInInspector]
	public float attackSpeed;

	[HideInInspector]
	public float moveSpeed;

	public float spawningTime;

	public EnemyUnitType type;

	public double baseBuyCost;

	public float baseCostFactor;

	public float baseCostSpeedFactor;

	[HideInInspector]
	public int mergeLevel;

	public void UpdateStats(bool isUserUnit)
	{
		if (isUserUnit)
		{
			UpdateStatsWithBonuses();
		}
		else
		{
			UpdateStatsWithoutBonuses();
		}
	}

	private void UpdateStatsWithoutBonuses()
	{
		maxHp = (hp = baseHp);
		damage = baseDamage;
	}

	/// <summary>
	/// DPS is base damage divided by attackSpeed, times the bonus, and damage multiplies it back,
	/// so damage is baseDamage times the bonus; for example, baseDamage 10, attackSpeed 2 and bonus
	/// 1.5 give dps 7.5 and damage 15.
	/// </summary>
	private void UpdateStatsWithBonuses()
	{
		dps = baseDamage / attackSpeed * GameService.DpsBonusController.GetCurrentDpsBonus();
		maxHp = (hp = baseHp);
		damage = dps * attackSpeed;
	}

	/// <summary>
	/// Makes a shallow member-wise copy.
	/// </summary>
	public UnitStats Clone()
	{
		return (UnitStats)MemberwiseClone();
	}
}
