/*
 * Tutorial quest with one objective, met once the stats mark the merge units tutorial done.
 */
using UnityEngine;

public class MergeUnitsQuest : Quest
{
	protected override void AddObjectives()
	{
		objectives.Add(new QuestObjective(1f));
	}

	protected override void UpdateObjectiveProgress()
	{
		objectives[0].progress = (GameService.GameStats.isMergeUnitsTutorialDone ? 1 : 0);
	}
}
