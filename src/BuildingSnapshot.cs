/*
 * Serializable save record for one building: its id, its level, its production-start and
 * milestone-build-end times as strings, and whether its UI was expanded.
 */
using System;

[Serializable]
public class BuildingSnapshot
{
	public int buildingId;
	public int level;
    public string startProductionTimestamp;
    public string endMilestoneBuildTimestamp;
    public bool isUiExpanded;

	public BuildingSnapshot(int buildingId, int level, string startProductionTimestamp, string endMilestoneBuildTimestamp, bool isUiExpanded)
    {
		this.buildingId = buildingId;
		this.level = level;
        this.startProductionTimestamp = startProductionTimestamp;
        this.endMilestoneBuildTimestamp = endMilestoneBuildTimestamp;
        this.isUiExpanded = isUiExpanded;
    }
}
