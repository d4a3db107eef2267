/*
 * On Awake, writes a log line and calls TrackAppOpen, which itself only logs.
 */
using UnityEngine;

public class AnalyticsStarter : MonoBehaviour
{
    void Awake()
    {
        TimedDebug.Log("AnalyticsStarter Awake");
        AnalyticsManager.TrackAppOpen();
    }
}
