/*
 * Shows wave progress as a row of flags and an indicator that slides to the current flag. Update
 * advances at most one wave per frame toward the controller's WaveNumber. Animate skips an
 * animation that is already current, so calling it every frame does not restart it.
 */
using System.Collections.Generic;
using DG.Tweening;
using Spine.Unity;
using UnityEngine;

public class BattleWaveProgressBar : MonoBehaviour
{
    private const float MOVE_PROGRESS_ANIMATION_DURATION = 0.8f;
    
    private const string EMPTY_FLAG = "yellow-flag-empty";
    private const string FLAG_FINISHED = "yellow-flag-disappear";
    private const string FLAG_ONGOING = "yellow-flag-appear";

    public RectTransform progressIndicator;

    /// <summary>
    /// One flag per wave, indexed by wave number, so waveNumber must stay below the count.
    /// </summary>
    public List<SkeletonGraphic> levels;

    private int waveNumber;

    private void Start()
    {
        levels.ForEach(flag => flag.AnimationState.SetAnimation(0, EMPTY_FLAG, false));

        UpdateFlags(0);
    }

    private void Update()
    {
        // For example, local 0 and controller 1: the counter becomes 1, flag 0 stays on "appear",
        // and the indicator moves to flag 1. When the move completes, flag 0 is finished and flag
        // 1 appears.
        if (waveNumber < BattleService.BattleController.WaveNumber)
        {
            waveNumber++;
            UpdateFlags(waveNumber - 1);
            MoveProgressBarIndicator();
        }
        else if (BattleService.BattleController.IsBattleWon)
        {
           Animate(waveNumber, FLAG_FINISHED); 
        }
    }

    private void MoveProgressBarIndicator()
    {
        // A local copy, so the callback uses this wave even if the counter moves on before the
        // tween ends.
        var currentWaveNumber = waveNumber;
        var target = levels[waveNumber].transform.parent;
        // Setting worldPositionStays to true keeps the indicator in place on screen, so the tween
        // moves it from its old flag.
        progressIndicator.SetParent(target, true);
        
        progressIndicator.DOMoveX(target.position.x, MOVE_PROGRESS_ANIMATION_DURATION)
            .OnComplete(() => UpdateFlags(currentWaveNumber));
    }

    private void UpdateFlags(int waveNumber)
    {
        if(waveNumber > 0){
          Animate(waveNumber - 1, FLAG_FINISHED);  
        }
        Animate(waveNumber, FLAG_ONGOING);
    }

    private void Animate(int position, string animationName)
    {
        if (!IsAnimating(position, animationName))
        {
            levels[position].AnimationState.SetAnimation(0, animationName, false);
        }
    }

    private bool IsAnimating(int position, string animationName)
    {
        return levels[position].AnimationState.GetCurrent(0).Animation.name == animationName;
    }
}
