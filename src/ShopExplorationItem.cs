/*
 * An exploration tab item that opens the unit shop in the battle UI when clicked.
 */
using UnityEngine;

public class ShopExplorationItem : ExplorationItem
{
    public override void OnClicked()
    {
        battleUi.OnShopClicked();
    }
}
