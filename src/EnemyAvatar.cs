/*
 * Shows an enemy portrait with an objective text. The avatar prefab is instantiated into its
 * container, reskinned to the active land for tower battles, and scaled by unit type.
 */
using Spine.Unity;
using TMPro;
using UnityEngine;

public class EnemyAvatar : VelravexBehaviour {
    public Transform avatarContainer;

    public Transform towerUnitContainer;
    public TextMeshProUGUI objectiveText;

    public float championScale = 1.4f;
    public float bossScale = 1.4f;
    public float eliteScale = 1.2f;
    public float towerScale = 0.8f;

    public void Init(EnemyUnit unit, string objective, bool isTowerBattle) {
        InitGraphic(unit, isTowerBattle);

        objectiveText.text = objective;
    }

    private void InitGraphic(EnemyUnit unit, bool isTowerBattle) {
        SkeletonGraphic gr = InstantiateSame(unit.avatar, avatarContainer).GetComponent<SkeletonGraphic>();

        towerUnitContainer.gameObject.SetActive(isTowerBattle);
        if (isTowerBattle) {
            Land land = GameService.LandsManager.ActiveLand.land;
            // The skin name is the active Land value's enum name in lower case.
            gr.Skeleton.SetSkin(land.ToString().ToLower());
        }
            
        // This multiplies the prefab's own scale rather than replacing it; for example, 0.5 for an
        // elite becomes 0.5 × 1.2 = 0.6.
        Vector3 scale = gr.rectTransform.localScale;

        scale *= GetUnitTypeScale(unit);

        gr.rectTransform.localScale = scale;
    }

    private float GetUnitTypeScale(EnemyUnit unit) {
        string unitName = unit.unitID.ToString();

        // The words are checked in this order against the enum name, so a name containing both
        // CHAMPION and BOSS gets championScale. A name containing none of the words keeps a factor
        // of 1.
        if (unitName.Contains("CHAMPION")) {
            return championScale;
        }

        if (unitName.Contains("BOSS")) {
            return bossScale;
        }

        if (unitName.Contains("ELITE")) {
            return eliteScale;
        }

        if (unitName.Contains("BASE")) {
            return towerScale;
        }
        
        return 1f;
    }
}
