/*
 * One enemy unit row: its ID, base attack range, attack type and enemy type, kept in private
 * serialized fields so Unity saves them, with public properties that read and overwrite each field
 * directly.
 */
using System;
using UnityEngine;

[Serializable]
public class EnemyUnitsData {
	
	[SerializeField]
	private	EnemyUnitID	enemyunitid;

	[SerializeField]
	private float baseattackrange;

	[SerializeField]
	private	UnitAttackType	unitattacktype;

	[SerializeField]
	private EnemyUnitType enemyunittype;
	
	public EnemyUnitID ENEMYUNITID { get { return enemyunitid; } set { this.enemyunitid = value; } }
	public float Baseattackrange { get { return baseattackrange; } set { this.baseattackrange = value; } }
	public UnitAttackType UNITATTACKTYPE { get { return unitattacktype; } set { this.unitattacktype = value; } }
	public EnemyUnitType ENEMYUNITTYPE { get { return enemyunittype; } set { this.enemyunittype = value; } }

}
