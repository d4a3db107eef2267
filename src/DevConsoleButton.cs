/*
 * Opens or closes the developer console on each click.
 */
using UnityEngine;

public class DevConsoleButton : MonoBehaviour
{
    public void OnClick()
    {
        if (DevConsole.Console.isOpen)
            DevConsole.Console.Close();
        else
            DevConsole.Console.Open();
    }
}
