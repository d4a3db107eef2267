using UnityEngine;

/// <summary>
/// Animator state behaviour that destroys the animator's whole game object when its attached state
/// exits.
/// </summary>
public class ReturnToPool : StateMachineBehaviour
{
    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        Object.Destroy(animator.gameObject);
    }
}
