/*
 * Loads the global save file into a GlobalSnapshot and returns null when the file does not exist.
 * ParseSnapshot first tries to decode and decompress the text. If that throws, it parses the raw
 * text as JSON instead, so both compressed and plain saves can be read.
 */
using System;
using System.IO;
using Assets;
using Assets.SimpleZip;
using UnityEngine;

public class SavegameParser
{
    
    public static GlobalSnapshot GetSavedGlobalSnapshot()
    {
        return GetSavedGlobalSnapshot(SaveGameController.GetPath());
    }

    public static GlobalSnapshot GetSavedGlobalSnapshot(string globalSaveGamePath)
    {
        if (!File.Exists(globalSaveGamePath))
        {
            return null;
        }

        string json = GetCurrentSaveText(globalSaveGamePath);

        return ParseSnapshot(json);
    }

    public static GlobalSnapshot ParseSnapshot(string json)
    {
        string decompressedText = null;

        try
        {
            decompressedText = Zip.Decompress(json.Decode());
        }
        catch (Exception e)
        {
            if (!GameConfig.isDevBuild)
            {
                TimedDebug.Log(e.StackTrace);
            }
        }

        // decompressedText stays null when decoding or decompression failed, so the original text
        // is parsed instead.
        return JsonUtility.FromJson<GlobalSnapshot>(decompressedText ?? json);
    }

    private static string GetCurrentSaveText(string globalSaveGamePath)
    {
        if (!File.Exists(globalSaveGamePath))
        {
            return null;
        }

        return File.ReadAllText(globalSaveGamePath);
    }
}
