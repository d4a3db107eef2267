/*
 * Holds the player unit rows as an asset; OnEnable replaces a null array with an empty one, so
 * dataArray is never null after the asset loads.
 */
using System;
using UnityEngine;

[Serializable]
public class PlayerUnits : ScriptableObject{

	public PlayerUnitsData[] dataArray;

	private void OnEnable()
	{
		if (dataArray == null)
		{
			dataArray = new PlayerUnitsData[0];
		}
	}

	[HideInInspector, SerializeField]
	public string SheetName = "";
	[HideInInspector, SerializeField]
	public string WorksheetName = "";
	
}
