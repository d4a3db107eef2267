/*
 * Loads the global save when the game runs and writes it when the app pauses or quits. The file
 * holds the GlobalSnapshot as JSON, zipped and encoded, the form SavegameParser reads. Land
 * snapshots of lands not active now are kept from the last save. While playing it saves every
 * AUTO_SAVE_INTERVAL seconds too, so a killed app loses little.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Assets.SimpleZip;
using UnityEngine;

public class SaveGameController : MonoBehaviour
{
    public bool isLoaded;
    public DateTime lastSaveTimestamp { get; private set; }

    private GlobalSnapshot lastSavedGlobalSnapshot;

    private const float AUTO_SAVE_INTERVAL = 10f;
    private float timeSinceAutoSave;

    public static string GetPath()
    {
        return Path.Combine(Application.persistentDataPath, "globalSaveGame.sav");
    }

    public Land GetActiveLand()
    {
        var snapshot = SavegameParser.GetSavedGlobalSnapshot();
        return snapshot == null ? Land.NONE : (Land) snapshot.GetCurrentLandIndex();
    }

    public void LoadGame()
    {
        lastSavedGlobalSnapshot = SavegameParser.GetSavedGlobalSnapshot();
        if (lastSavedGlobalSnapshot != null)
        {
            lastSavedGlobalSnapshot.Apply();
        }
        lastSaveTimestamp = lastSavedGlobalSnapshot != null ? lastSavedGlobalSnapshot.GetTimestamp() : DateTime.Now;
        isLoaded = true;
    }

    public void SaveGame()
    {
        // Nothing is written before the save is loaded, so a fresh state cannot overwrite it.
        if (!isLoaded) return;

        var currentLand = LandSnapshot.CurrentFromMemory();
        List<LandSnapshot> landSnapshots = lastSavedGlobalSnapshot != null ? lastSavedGlobalSnapshot.GetSnapshots() : new List<LandSnapshot>();
        landSnapshots.RemoveAll(s => s.landIndex == currentLand.landIndex);
        landSnapshots.Add(currentLand);

        var snapshot = GlobalSnapshot.CurrentFromMemory(landSnapshots);
        File.WriteAllText(GetPath(), Zip.Compress(JsonUtility.ToJson(snapshot, false)).Encode());
        lastSavedGlobalSnapshot = snapshot;
        lastSaveTimestamp = DateTime.Now;
    }

    public float GetTimeSinceLastSave()
    {
        return (float) (DateTime.Now - lastSaveTimestamp).TotalSeconds;
    }

    public GlobalSnapshot GetLastSavedGlobalSnapshot()
    {
        return lastSavedGlobalSnapshot;
    }

    private void Update()
    {
        timeSinceAutoSave += Time.unscaledDeltaTime;
        if (timeSinceAutoSave < AUTO_SAVE_INTERVAL) return;
        timeSinceAutoSave = 0f;
        SaveGame();
    }

    private void OnApplicationPause(bool pause)
    {
        if (pause) SaveGame();
    }

    private void OnApplicationQuit()
    {
        SaveGame();
    }
}
