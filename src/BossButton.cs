/*
 * Shows the current wave's boss avatar on the boss button. It clears the container, instantiates
 * the avatar prefab, and loops idle_front when the avatar has an animation state.
 */
using Spine.Unity;
using UnityEngine;

public class BossButton : MonoBehaviour
{
    public Transform bossContainer;

    private void Start()
    {
        RefreshBossImage();
    }

    public void RefreshBossImage()
    {
        bossContainer.RemoveAllChildren();
        var boss = BattleService.BattleController.WaveConfig.GetBoss();

        Instantiate(boss.avatar, bossContainer, false).GetComponent<SkeletonGraphic>().AnimationState
            ?.SetAnimation(0, "idle_front", true);
    }
    
}
