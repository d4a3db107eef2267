/*
 * Hides its toggle outside dev builds and writes the toggle value to the game state's auto-play
 * flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class DevAutoPlayToggle : MonoBehaviour
{
    private void Start()
    {
        if (!GameConfig.isDevBuild)
        {
            gameObject.SetActive(false);
        }
    }

    public void OnValueChanged(bool value)
    {
        GameService.GameState.isAutoPlay = value;
    }
}
