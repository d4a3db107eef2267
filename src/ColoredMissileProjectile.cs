/*
 * Each prefab instance the missile spawns gets the missile's two colours if it has a
 * ColorParticle; other instances are left unchanged.
 */
using UnityEngine;

public class ColoredMissileProjectile : MissileProjectile {
    public Color mainColor;
    public Color secondaryColor;

    protected override void OnPrefabInstanceSpawned(GameObject gameObject) {
        var particles = gameObject.GetComponent<ColorParticle>();
        if (particles != null) {
            particles.AssignColors(mainColor, secondaryColor);
        }
    }
}
