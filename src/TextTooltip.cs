/*
 * ExecuteAlways makes Update run in edit mode too; it adds nothing to the base hide-on-input
 * behaviour.
 */
using TMPro;
using UnityEngine;

[ExecuteAlways]
public class TextTooltip : Tooltip
{
    public override void Update()
    {
        base.Update();
    }
}
