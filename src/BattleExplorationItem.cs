/*
 * An exploration tab item that switches the battle UI to the battle view when clicked.
 */
using UnityEngine;

public class BattleExplorationItem : ExplorationItem
{
    public override void OnClicked()
    {
        battleUi.OnBattleClicked();
    }
}
