/*
 * Tutorial quest with one objective, met once the stats mark the chest timer tutorial done.
 */
using UnityEngine;

public class ChestTimerQuest : Quest
{
	protected override void AddObjectives()
	{
		objectives.Add(new QuestObjective(1f));
	}

	protected override void UpdateObjectiveProgress()
	{
		objectives[0].progress = (GameService.GameStats.isChestTimerTutorialDone ? 1 : 0);
	}
}
