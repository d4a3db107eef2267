/*
 * Registers static developer console commands through the Command attribute: setting the global
 * time scale, logging game time and adding coins to the main vault.
 */
using SickDev.CommandSystem;
using UnityEngine;

public class ConsoleCommands : MonoBehaviour
{
    [Command()]
    private static void TimeScale(float value)
    {
        // The value is global, and an active TimeScaller overwrites it every frame.
        Time.timeScale = value;
        DevConsole.Console.Log("Change successful", Color.green);
    }

    [Command()]
    private static void ShowTime()
    {
        DevConsole.Console.Log(Time.time.ToString());
    }

    [Command()]
    private static void GiveMeMoney(float amount)
    {
        GameService.Vault.Add(amount);
        DevConsole.Console.Log("Yes my grace!", Color.green);
    }
}
