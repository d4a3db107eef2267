/*
 * Runtime flags shared through GameService: isGameCreated is set once the main assets load, and
 * isGameStarted once the save has been loaded.
 */
using System;
using QuickEngine.Extensions;
using UnityEngine;

public class GameState {

    public bool isGameCreated;
    public bool isGameStarted;
    public Vector3 cameraPosition;
    public DateTime? unlockExitEndTimestamp;
    public bool isAutoPlay;
    
    /// <summary>
    /// A non-empty snapshot is parsed as a date into unlockExitEndTimestamp; an empty one leaves
    /// the stored value unchanged.
    /// </summary>
    public void ApplySnapshot(string snapshot) {
        if (!snapshot.IsNullOrEmpty()) {
            unlockExitEndTimestamp = NumberFormatter.DateFromString(snapshot);
        }
    }
}
