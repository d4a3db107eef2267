/*
 * Lets a battle card be dragged so that it follows the pointer in world space. On begin it
 * reparents the card higher up, and if the card's unit is already spawned, that unit follows the
 * pointer and hides while the pointer is over UI. On end it restores the card's parent and local
 * position and respawns the unit at its last dragged position.
 */
using UnityEngine;
using UnityEngine.EventSystems;

[RequireComponent(typeof(BattleCard))]
public class BattleUnitDragHandler : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler {

    private Vector3 originalPosition;

    private BattleCard card;
    private Collider2D area;
    private Camera cam;

    private Transform originalParent;
    private Transform temporaryParent;
    
    private UnitAI spawnedUnit;
  
    private void Awake() {
        card = GetComponent<BattleCard>();
        cam = Camera.main;
        
        area = BattleService.BattleController.spellSpawnArea;
    }

    public void OnBeginDrag(PointerEventData eventData) {
        Transform thisTransform = transform;
        originalParent = thisTransform.parent;
        // Uses the parent's grandparent as the drag container, so the card must sit at least three
        // levels deep in the hierarchy.
        temporaryParent = originalParent.parent.parent;
        originalPosition = thisTransform.localPosition;

        thisTransform.SetParent(temporaryParent);
       
        card.OnStartDrag();
        spawnedUnit = null;
        if (card.IsSpawned()) {
            spawnedUnit = BattleService.UnitSpawner.GetUnitBySlotId(card.cardSlotId);
            if (spawnedUnit != null) {
                spawnedUnit.OnStartDrag();
            }
        }
    }

    public void OnDrag(PointerEventData eventData) {
        // Passing the camera's negated z as depth puts the result on the z = 0 plane for a camera
        // that looks along positive z.
        Vector3 mousePosition = cam.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, -cam.transform.position.z));

        bool isNotOverUI = VelravexInput.IsPointerNotOverUI();
        // Over UI the card's drag content shows and the unit hides; over the battlefield it is the
        // reverse.
        card.dragContent.SetActive(!isNotOverUI);
        if (spawnedUnit != null) {
            spawnedUnit.gameObject.SetActive(isNotOverUI);

            spawnedUnit.OnDragUnit(mousePosition);
        }
        transform.position = mousePosition;
    }

    public void OnEndDrag(PointerEventData eventData) {
        if (transform.parent == temporaryParent) {
            transform.SetParent(originalParent);
        }

        // After a swap or a merge the drop has already placed the slots' units and this card is gone.
        if (spawnedUnit != null && GameService.BattleSlotScratchVault.slots[card.cardSlotId].unitId == card.id) {
            card.SpawnAtPosition(spawnedUnit.lastPosition);
        }
        
        card.OnEndDrag();
        transform.localPosition = originalPosition;
    }
}
