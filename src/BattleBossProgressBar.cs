/*
 * Colours the progress images from index 0 through battleNumber: earlier ones get the winning
 * colour, the given index gets the current colour, and later images keep theirs.
 */
using UnityEngine;
using UnityEngine.UI;

public class BattleBossProgressBar : MonoBehaviour
{
    public Image[] levels;
    public Color currentBattleColor;
    public Color winningBattlesColor;

    public void SetBattle(int battleNumber)
    {
        for (var i = 0; i <= battleNumber; ++i)
        {
            levels[i].color = i == battleNumber ? currentBattleColor : winningBattlesColor;
        }
    }
}
