/*
 * Closes the land ribbon: it plays the close animation, clears the land to unlock, refreshes the
 * battle if it was unlocking, and shows the current land scene.
 */
using UnityEngine;

[RequireComponent(typeof(Animator))]
public class CloseRibbonButton : MonoBehaviour
{
	private bool isUnlocking;

	private void Start()
	{
		// The flag is read once at Start, so later changes to it do not affect the click.
		isUnlocking = GameService.LandsManager.isUnlocking;
	}

	public void OnClick()
	{
		GetComponent<Animator>().SetTrigger("close");

		GameService.LandsManager.landToUnlock = Land.NONE;

		if (isUnlocking)
		{
			BattleService.BattleController.RefreshBattle();
		}
		GameService.SceneManager.ShowCurrentLandScene();
	}
}
