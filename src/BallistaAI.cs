/*
 * Ranged AI that turns its spine object toward the target after each attack and each move. Without
 * a target, it looks at a point at its own x and z and at height 1. The face update is overridden
 * with an empty body.
 */
using UnityEngine;

public class BallistaAI : RangedAI
{
    protected override void AttackTarget()
    {
        base.AttackTarget();
        RotateToTarget();
    }
    
    private void RotateToTarget()
    {
        var t = spineGameObject.transform;
        var position = t.position;
        
        t.LookAtRotation(target == null 
            ? new Vector3(position.x, Vector2.up.y, position.z) 
            : target.transform.position);
    }

    protected override void MoveTo(Vector3 position, float stopDistance)
    {
        base.MoveTo(position, stopDistance);
        RotateToTarget();
    }

    protected override void UpdateFace()
    {
        
    }
}
