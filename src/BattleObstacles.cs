/*
 * Sets an obstacle's sprite from a list by index and fits the box collider's size and offset to
 * that sprite's bounds.
 */
using System.Collections.Generic;
using UnityEngine;

public class BattleObstacles : MonoBehaviour {
	public BoxCollider2D collider;
	public SpriteRenderer renderer;

	public List<Sprite> landObstacles;

	public void SetupObstacle(int spriteIndex) {
		renderer.sprite = landObstacles[spriteIndex];

		collider.size = renderer.sprite.bounds.size;
		collider.offset = renderer.sprite.bounds.center;
	}
}
