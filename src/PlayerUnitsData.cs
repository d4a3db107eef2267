/*
 * One player unit row, keyed by unit ID and level, carrying cost, two cost factors, damage per
 * second, attack frequency, hit points, base attack range and attack type, each saved as a private
 * serialized field behind a plain get/set property.
 */
using System;
using UnityEngine;

[Serializable]
public class PlayerUnitsData {
	
	[SerializeField]
	private	UnitID	unitid;

	[SerializeField]
	private	int	unitlevel;
	
	/// <summary>
	/// Cost, dps and hp are double while the cost factors, frequency and range are float, so
	/// arithmetic mixing them widens to double.
	/// </summary>
	[SerializeField]
	private double	cost;
	
	[SerializeField]
	private float	costfactorbase;

	[SerializeField]
	private float	costfactorspeed;
	
	[SerializeField]
	private double	dps;

	[SerializeField]
	private float	attackfrequency;
	
	[SerializeField]
	private double	hp;

	[SerializeField]
	private float baseattackrange;

	[SerializeField]
	private	UnitAttackType	unitattacktype;
	
	public UnitID UNITID { get { return unitid; } set { this.unitid = value; } }
	public int Unitlevel { get { return unitlevel; } set { this.unitlevel = value; } }
	public double Cost { get { return cost; } set { this.cost = value; } }
	public float Costfactorbase { get { return costfactorbase; } set { this.costfactorbase = value; } }
	public float Costfactorspeed { get { return costfactorspeed; } set { this.costfactorspeed = value; } }
	public double Dps { get { return dps; } set { this.dps = value; } }
	public float Attackfrequency { get { return attackfrequency; } set { this.attackfrequency = value; } }
	public double Hp { get { return hp; } set { this.hp = value; } }
	public float Baseattackrange { get { return baseattackrange; } set { this.baseattackrange = value; } }
	public UnitAttackType UNITATTACKTYPE { get { return unitattacktype; } set { this.unitattacktype = value; } }

}
