/*
 * Shows a boss on the map: a map dot that also displays a boss sprite and name, with its number
 * turned green once unlocked.
 */
using TMPro;
using UnityEngine;

public class BossMapDot : MapDot
{
	public SpriteRenderer bossStandSpriteRenderer;
	public TextMeshPro bossNameText;

	public void Init(Sprite bossSprite, bool isUnlocked)
	{
		bossStandSpriteRenderer.sprite = bossSprite;
		dotNumber.color = isUnlocked ? Color.green : Color.white;
	}

	public void SetBossName(string bossName)
	{
		bossNameText.text = bossName;
	}
}
