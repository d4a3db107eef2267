/*
 * Tutorial quest with one objective, met once the stats record the first area spell use.
 */
using UnityEngine;

public class AoeSpellQuest : Quest
{
	protected override void AddObjectives()
	{
		objectives.Add(new QuestObjective(1f));
	}

	protected override void UpdateObjectiveProgress()
	{
		objectives[0].progress = (GameService.GameStats.firstAoeSpellUse ? 1 : 0);
	}
}
