/*
 * Holds the enemy unit rows as an asset; OnEnable swaps a null array for an empty one, so
 * dataArray can be looped without null checks.
 */
using System;
using UnityEngine;

[Serializable]
public class EnemyUnits : ScriptableObject{

	public EnemyUnitsData[] dataArray;

	private void OnEnable()
	{
		if (dataArray == null)
		{
			dataArray = new EnemyUnitsData[0];
		}
	}

	[HideInInspector, SerializeField]
	public string SheetName = "";
	[HideInInspector, SerializeField]
	public string WorksheetName = "";
	
}
