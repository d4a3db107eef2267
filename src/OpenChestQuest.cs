/*
 * Tutorial quest with one objective, met once the stats record that the first chest was opened.
 */
using UnityEngine;

public class OpenChestQuest : Quest
{
	protected override void AddObjectives()
	{
		objectives.Add(new QuestObjective(1f));
	}

	protected override void UpdateObjectiveProgress()
	{
		objectives[0].progress = (GameService.GameStats.wasFirstChestOpen ? 1 : 0);
	}
}
