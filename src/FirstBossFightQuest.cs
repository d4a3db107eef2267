/*
 * Tutorial quest with one objective, met once the stats record that the first boss fight started.
 */
using UnityEngine;

public class FirstBossFightQuest : Quest
{
	protected override void AddObjectives()
	{
		objectives.Add(new QuestObjective(1f));
	}

	protected override void UpdateObjectiveProgress()
	{
		objectives[0].progress = (GameService.GameStats.firstBossFightStarted ? 1 : 0);
	}
}
