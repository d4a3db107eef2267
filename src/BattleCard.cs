/*
 * Handles a unit card in the battle bar: Init fills it from a Unit, and Start then makes its drag
 * graphic appear. The drag callbacks hide the card and register it as the bar's dragged card, then
 * restore it when the drag ends. Subclasses decide where SpawnUnit places things, and the bar's
 * cardSlotId ties the card to a vault slot. Init must run before Start, because Start uses the
 * graphic that Init creates.
 */
using DG.Tweening;
using Spine.Unity;
using TMPro;
using UnityEngine;
using PK;

public abstract class BattleCard : InventoryCard
{    
    protected const float APPEAR_ANIMATION_TIME = 0.5f;
    public TextMeshProUGUI unitLevel;
    public GameObject dragContent;
    public GameObject cardContent;
    protected SkeletonGraphic droppableGraphic;
    public UnitID id;

    /// <summary>
    /// Merge level from the unit vault, kept as a float; the label shows it one-based.
    /// </summary>
    protected float currentTier;
    
    public abstract void SpawnAtDefaultPosition();

    protected abstract void SpawnUnit(UnitID id, Vector3 position, int slotId);

    public void Init(Unit unit, int position, bool isSpawned)
    {
        cardSlotId = position;
        id = unit.id;
        currentTier = GameService.UnitVault.GetMergeLevel(id);
        // The graphic starts at scale zero so that Start can grow it; it is not visible before
        // then.
        droppableGraphic =
            Instantiate(unit.battleDragPrefab, dragContent.transform, false).GetComponent<SkeletonGraphic>();
        droppableGraphic.rectTransform.localScale = Vector3.zero;
        // A tier of 0 shows as "1", and a tier of 2 shows as "3".
        unitLevel.SetText((currentTier + 1).ToString());
    }

    protected virtual void Start()
    {
        droppableGraphic.AnimationState.SetAnimation(0, "idle_front", true);
        // With raycastTarget off, the graphic does not catch pointer raycasts while it follows a
        // drag.
        droppableGraphic.raycastTarget = false;        
        
        // Grows from zero to full size over 0.5 s, with a bounce at the end.
        droppableGraphic.rectTransform.DOScale(Vector3.one, APPEAR_ANIMATION_TIME).SetEase(Ease.OutBounce);
    }

    public bool IsSpawned()
    {
        return GameService.BattleSlotScratchVault.IsSpawned(cardSlotId);
    }

    public virtual void OnStartDrag()
    {     
        GameService.AudioManager.PlayOneShot("card_start_drag");

        // The sound always plays, but outside active play the card stays visible and is not
        // registered as dragged.
        if (!BattleService.BattleController.IsPlaying) return;
        
        cardContent.SetActive(false);
                    
        BattleService.BattleController.unitsBar.draggedCard = this;
    }

    /// <summary>
    /// Always clears the dragged card and shows both contents again, even if OnStartDrag returned
    /// early.
    /// </summary>
    public virtual void OnEndDrag()
    {        
        BattleService.BattleController.unitsBar.draggedCard = null; 
        
        GameService.AudioManager.PlayOneShot("card_end_drag");

        cardContent.SetActive(true);
        dragContent.SetActive(true);
    }

    public void SpawnAtPosition(Vector3 position)
    {
        SpawnUnit(id, position, cardSlotId);
    }

    /// <summary>
    /// Spawns nothing when the pointer is over UI. Otherwise it projects the mouse onto the world
    /// plane at z = 0: with the camera at z = -10, the depth is 10.
    /// </summary>
    protected void SpawnInArea()
    {
        if (VelravexInput.IsPointerNotOverUI())
        {
            var camera = Camera.main;
            Vector3 spawnPosition = camera.ScreenToWorldPoint(
                new Vector3(Input.mousePosition.x, Input.mousePosition.y, -camera.transform.position.z)
            );
            SpawnUnit(id, spawnPosition, cardSlotId);
        }
    }

    public override void RemoveSelf()
    {
        // Detaching first takes the card out of its parent at once, because Destroy only takes
        // effect at the end of the frame.
        transform.parent = null;
        Destroy(gameObject);
    }
}
