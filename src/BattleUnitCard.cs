/*
 * A drag-and-drop card for player units. Dragging shows the spawn area; releasing spawns the unit
 * inside that area and hides the area again. Spawning replaces any unit already placed from the
 * card's slot. PlayMergeAnimation creates a merge animation whose visibility callback hides the
 * card's Spine graphic, or pops it back in with a bounce.
 */
using DG.Tweening;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

public class BattleUnitCard : BattleCard {

	private const string IDLE_ANIMATION = "idle_front";

	public GameObject mergeAnimationPrefab;

	public override void SpawnAtDefaultPosition() {
		SpawnAtPosition(GetDefaultSpawnPosition());
	}

	private void OnGraphicVisibilityChanged(bool visible) {
		if (visible) {
			droppableGraphic.gameObject.SetActive(true);
			droppableGraphic.AnimationState.SetAnimation(0, IDLE_ANIMATION, true);
			droppableGraphic.raycastTarget = false;
			RectTransform rt = droppableGraphic.rectTransform;
			// DOComplete finishes any tween still running on the rect, so a repeated show does not
			// leave an old scale tween fighting the new one.
			rt.DOComplete();
			rt.localScale = Vector3.zero;
			rt.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBounce);
		} else {
			droppableGraphic.gameObject.SetActive(false);
		}
	}

	private Vector3 GetDefaultSpawnPosition() {
		return BattleService.UnitSpawner.playerSpawnDefaultPosition.position;
	}

	public override void OnStartDrag() {
		base.OnStartDrag();
		BattleService.BattleController.ShowSpellSpawnArea();
	}

	public override void OnEndDrag() {
		SpawnInArea();
		BattleService.BattleController.HideSpellSpawnArea();
		base.OnEndDrag();
	}

	protected override void SpawnUnit(UnitID id, Vector3 position, int slotId) {
		// The unit already spawned from this slot is despawned first, so the new unit replaces it.
		if (IsSpawned()) {
			BattleService.UnitSpawner.DespawnUnitWithSlotId(slotId);
		}

		BattleService.BattleController.SpawnPlayerUnit(id, position, cardSlotId);
	}

	public void PlayMergeAnimation(Transform parent) {
		int mergeLevel = GameService.UnitVault.GetMergeLevel(id);
		// The animation shows the unit one merge level below turning into this one; for example,
		// merge level 3 animates from the level-2 unit.
		UnitID previousId = GameService.UnitVault.GetUnitByMergeLevel(mergeLevel - 1).id;
		UnitMergeAnimation anim = Instantiate(mergeAnimationPrefab,
			transform).GetComponent<UnitMergeAnimation>();
		anim.OnVisibilityChangeEvent = OnGraphicVisibilityChanged;
		anim.PlayMergeAnimationWith(previousId);
		// The animation is created under the card and then reparented with worldPositionStays
		// true, so it keeps the card's position but lives under parent.
		anim.transform.SetParent(parent, true);
	}
}
