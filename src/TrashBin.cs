/*
 * When a battle card is dropped here, opens the delete-unit popup from the asset factory and
 * passes it the dragged card's slot id.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Velravex;

public class TrashBin : MonoBehaviour, IDropHandler
{
    public void OnDrop(PointerEventData eventData)
    {
        var assetPrefab = GameService.AssetFactory.GetAsset("logic", "Delete Unit Popup");
        var popup = GameService.PopupsManager.InstantiatePopup<DeleteUnitPopup>(assetPrefab);
        var battleCard = BattleService.BattleController.unitsBar.draggedCard;
        var id = battleCard.cardSlotId;

        popup.Init(id);
    }
}
