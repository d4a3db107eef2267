/*
 * Tutorial quest with one objective, met once the stats mark the quick buy tutorial done.
 */
using UnityEngine;

public class QuickBuyUnitQuest : Quest
{
	protected override void AddObjectives()
	{
		objectives.Add(new QuestObjective(1f));
	}

	protected override void UpdateObjectiveProgress()
	{
		objectives[0].progress = (GameService.GameStats.isQuickBuyTutorialDone ? 1 : 0);
	}
}
