/*
 * Runs a linear chain of tutorial quests. The current quest is polled on a timer once the game has
 * started. When all its objectives are met, its id joins the completed set, its completion hook
 * runs and the next quest in list order becomes current. Snapshots save the completed ids, and
 * loading one rebuilds the set and works out which quest should be current.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class QuestManager : MonoBehaviour
{
	public enum QuestStatus
	{
		NO_QUEST,
		IN_PROGRESS,
		COMPLETED
	}

	[HideInInspector]
	public Quest currentQuest { get; private set; }

	public float updateIntervalSeconds;

	public List<Quest> quests;

	/// <summary>
	/// Ids of finished quests; it only grows, so a quest id counts as completed for the rest of the
	/// session.
	/// </summary>
	private HashSet<string> completedQuests = new HashSet<string>();

	private float timeSinceUpdate;

	public List<UIPointer> tutorialPointers = new List<UIPointer>();

	public void Start()
	{
		AssignCurrentQuest(quests[0]);
	}


	private void UpdateQuestObjectives()
	{
		// The quest is looked up by id and its objectives are rebuilt. This runs right after
		// currentQuest is set, which is why it may read currentQuest without a null check.
		Quest quest = quests.Find((Quest q) => q.questId == currentQuest.questId);
		if (quest != null)
		{
			quest.SetupObjectives();
		}
	}

	public void ApplySnapshot(QuestsSnapshot questsSnapshot)
	{
		// A null snapshot adds no ids, and ids already in the set stay because the set is only
		// ever added to.
		var completedIds = (questsSnapshot == null) ? new List<string>() :  questsSnapshot.GetCompletedQuests();
		completedIds.ForEach(delegate(string q)
		{
			completedQuests.Add(q);
		});
		AssignCurrentQuest(FindCurrentQuest(questsSnapshot));
	}

	public QuestsSnapshot TakeSnapshot()
	{
		List<string> completedIds = new List<string>(completedQuests);
		// The second list holds the completed ids without the current quest's id.
		List<string> claimedIds = new List<string>(completedQuests);

		if (currentQuest != null)
		{
			claimedIds.Remove(currentQuest.questId);
		}

		return new QuestsSnapshot(completedIds, claimedIds);
	}

	private void NextQuest()
	{
		// The timer is reset only when moving to a following quest; past the last quest the
		// current quest becomes null and GetQuestStatus reports NO_QUEST.
		int index = quests.IndexOf(currentQuest);
		if (index + 1 < quests.Count)
		{
			timeSinceUpdate = 0f;
			AssignCurrentQuest(quests[index + 1]);
		}
		else
		{
			AssignCurrentQuest(null);
		}
	}

	public void AssignCurrentQuest(Quest quest)
	{
		currentQuest = quest;
		if (quest != null)
		{
			UpdateQuestObjectives();
			currentQuest.OnQuestStarted();
		}
	}

	public QuestStatus GetQuestStatus()
	{
		if (currentQuest == null)
		{
			return QuestStatus.NO_QUEST;
		}
		return completedQuests.Contains(currentQuest.questId) ? QuestStatus.COMPLETED : QuestStatus.IN_PROGRESS;
	}

	public void Update()
	{
		// The timer only advances while the game has started, because && skips the addition
		// otherwise; with an interval of 0.5 the check runs about twice a second.
		if (GameService.GameState.isGameStarted && (timeSinceUpdate += Time.deltaTime) >= updateIntervalSeconds)
		{
			CheckIfQuestFinished();
			timeSinceUpdate = 0f;
		}
	}

	private Quest FindCurrentQuest(QuestsSnapshot questsSnapshot)
	{
		// Example with quests A, B, C where B is the last completed: if B is in the claimed ids
		// the index moves to 2 and C is current, otherwise B stays current.
		Quest quest = quests.FindLast((Quest quest) => completedQuests.Contains(quest.questId));
		if (quest == null)
		{
			quest = quests[0];
		}
		else
		{
			int questIndex = quests.IndexOf(quest);
			if (questsSnapshot != null && questsSnapshot.GetClaimedQuests().Contains(quest.questId))
			{
				questIndex++;
			}

			// An index equal to the count means the last quest was completed and claimed, so there
			// is no current quest.
			quest = IsLastQuest(questIndex) ? null : quests[questIndex];
		}

		return quest;
	}

	private bool IsLastQuest(int questIndex)
	{
		return questIndex >= quests.Count;
	}

	private void CheckIfQuestFinished()
	{
		if (GetQuestStatus() == QuestStatus.IN_PROGRESS && currentQuest.IsQuestCompleted())
		{
			completedQuests.Add(currentQuest.questId);
			currentQuest.OnQuestCompleted();
			NextQuest();
		}
	}

	public bool IsAnyOtherPointerVisible(UIPointer checkingPointer)
	{
		return tutorialPointers.Where((UIPointer p) => !p.Equals(checkingPointer)).Any((UIPointer p) => p.isVisible);
	}
}
