/*
 * Serializable save record of a land: its index, a string timestamp and a visited flag. It is
 * captured from LandsManager or created empty, and Apply writes it back.
 */
using System;

[Serializable]
public class LandSnapshot
{
    public int landIndex;
    public string timestamp;
    public bool isVisited;

    public static LandSnapshot CurrentFromMemory()
    {
        return new LandSnapshot
        {
            landIndex = GameService.LandsManager.activeLandIndex,
            timestamp = NumberFormatter.DateToString(DateTime.Now),
            isVisited = GameService.LandsManager.IsCurrentLandVisited
        };
    }
    /// <summary>
    /// Like CurrentFromMemory, this stamps the current local time.
    /// </summary>
    public static LandSnapshot Empty(int land, bool isLandVisited = false)
    {
        return new LandSnapshot
        {
            landIndex = land,
            timestamp = NumberFormatter.DateToString(DateTime.Now),
            isVisited = isLandVisited
        };
    }

    public DateTime GetTimestamp()
    {
		// When the stored string converts to no date, this returns the current time, so a blank
		// record reads as fresh.
		DateTime? time = NumberFormatter.DateFromString(timestamp);
        return time ?? DateTime.Now;
    }

    public void Apply()
    {
        // Writes the index and visited flag straight to LandsManager's members.
        GameService.LandsManager.activeLandIndex = landIndex;
        GameService.LandsManager.IsCurrentLandVisited = isVisited;
    }
}
