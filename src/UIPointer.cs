using System.Collections.Generic;
using Spine.Unity;
using UnityEngine;

/// <summary>
/// Base tutorial pointer: a Spine graphic that Update switches on or off each frame. It shows only
/// if the subclass rule passes, the QuestManager reports no other visible pointer and no popup is
/// open. Start registers the pointer with QuestManager and must run before Update, which uses
/// animationSpine. Subclass overrides of Start call base.Start.
/// </summary>
public class UIPointer : MonoBehaviour
{
	[SpineAnimation]
	public string showAnimation;
	[SpineAnimation]
	public string hideAnimation;
	[SpineAnimation]
	public string idleAnimation;
	[SpineAnimation]
	public string clickAnimation;

	/// <summary>
	/// Quest ids for the base rule; "AFTER" and "ALL" are checked as markers in completedQuestId.
	/// </summary>
	public List<string> inProgressQuestId;
	public List<string> completedQuestId;

	private float updateTimer;
	
	protected QuestManager questManager;
	
	protected SkeletonGraphic animationSpine;
	public GameObject spine;
	/// <summary>
	/// Mirrors the spine object's active state after each Update.
	/// </summary>
	public bool isVisible;
	protected virtual void Start()
	{
		questManager = GameService.QuestManager;
		questManager.tutorialPointers.Add(this);
		isVisible = false;
		// Hidden until the first Update decides; GetComponent still finds the component on the
		// inactive object.
		spine.SetActive(false);
		animationSpine = spine.GetComponent<SkeletonGraphic>();
		ShowClick();
	}

	protected virtual void Update()
	{
		spine.SetActive(CanShowPointer());
		isVisible = spine.activeSelf;
		// Freezes Spine playback while hidden and resumes it at normal speed when shown.
		animationSpine.AnimationState.TimeScale = spine.activeSelf ? 1 : 0; 
	}

	protected bool CanShowPointer()
	{
		return GetAnimatorShowState() && !questManager.IsAnyOtherPointerVisible(this) && !GameService.PopupsManager.isPopupVisible;
	}

	protected virtual bool GetAnimatorShowState()
	{
		var activeQuest = questManager.currentQuest;
		var questStatus = questManager.GetQuestStatus();
		
		switch (questStatus)
		{
			case QuestManager.QuestStatus.IN_PROGRESS:
				// While a quest is in progress, "AFTER" in completedQuestId shows the pointer for
				// any quest.
				return inProgressQuestId.Contains(activeQuest.questId) || completedQuestId.Contains("AFTER");
			case QuestManager.QuestStatus.COMPLETED:
				// Once the quest is completed, "ALL" in completedQuestId shows the pointer for any
				// quest.
				return completedQuestId.Contains(activeQuest.questId) || completedQuestId.Contains("ALL");
		}
		
		// Any other status hides the pointer.
		return false;
	}
		
	protected void Show()
	{
		animationSpine.AnimationState.SetAnimation(0, showAnimation, false);
		// Plays the show animation once, then queues the looping idle animation with a 0.2 s
		// delay.
		animationSpine.AnimationState.AddAnimation(0, idleAnimation, true, 0.2f);
	}

	protected void Hide()
	{
		animationSpine.AnimationState.SetAnimation(0, hideAnimation, false);
	}

	protected void ShowClick()
	{
		animationSpine.AnimationState.SetAnimation(0, clickAnimation, true);
	}
}
