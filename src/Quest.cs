/*
 * Base for tutorial quests. Subclasses add their objectives and refresh each objective's progress
 * from game stats; the manager rebuilds objectives when a quest starts and polls completion.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class Quest : MonoBehaviour
{
	public string questId;

	public List<QuestObjective> objectives = new List<QuestObjective>();

	protected abstract void AddObjectives();

	protected abstract void UpdateObjectiveProgress();

	public void SetupObjectives()
	{
		objectives.Clear();
		AddObjectives();
	}

	public virtual bool IsQuestCompleted()
	{
		UpdateObjectiveProgress();
		// Progress is refreshed first, and an objective also passes when the manager already
		// reports the current quest as completed.
		return objectives.TrueForAll((QuestObjective o) => o.IsCompleted() || GameService.QuestManager.GetQuestStatus() == QuestManager.QuestStatus.COMPLETED);
	}

	public virtual void OnQuestStarted()
	{
	}

	public virtual void OnQuestCompleted()
	{
	}
}
