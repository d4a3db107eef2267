/*
 * Loads Unity asset bundles from the StreamingAssets folder and indexes each bundle's prefabs and
 * sprite atlases by bundle name. GetAsset looks prefabs up in that index, and late-bound sprite
 * atlas requests are answered from it. StartLoadMainAssets loads the startup bundles one after
 * another and sets IsMainAssetsLoaded and runs the callback only after all of them finish. Each
 * bundle first gets empty lists, which the load coroutine replaces once its assets are read.
 * Progress from all bundles is summed into one shared counter and reported through onLoadProgress.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using QuickEngine.Extensions;
using UnityEngine;
using UnityEngine.U2D;

public class AssetFactory: MonoBehaviour
{
    public const string BUNDLE_LOGIC = "logic";
    public const string BUNDLE_BATTLE = "battle";
    
    /// <summary>
    /// Per-bundle prefab lists; an entry is null after UnloadBundle, and an empty list while its
    /// bundle is still loading or if it failed to load.
    /// </summary>
    private readonly Dictionary<string, List<GameObject>> bundles = new();
    private readonly Dictionary<string, AssetBundle> loadedBundles = new();
    private readonly Dictionary<string, List<SpriteAtlas>> atlases = new();

    private readonly List<string> bundlesToLoadOnStartup = new()
    {
        BUNDLE_LOGIC,
        BUNDLE_BATTLE
    };

    public bool IsMainAssetsLoaded { get; private set; }

    public delegate void OnLoadProgress(float progress);

    private float loadProgress;

    public OnLoadProgress onLoadProgress;

    public void StartLoadMainAssets(Action onComplete)
    {
        StartCoroutine(LoadMainAssets(onComplete));
    }
    
    private void OnEnable()
    {
        // Subscribed here and removed in OnDisable, so atlas requests are answered only while this
        // component is enabled.
        SpriteAtlasManager.atlasRequested += RequestAtlas;
    }

    private void OnDisable()
    {
        SpriteAtlasManager.atlasRequested -= RequestAtlas;
    }

    private void RequestAtlas(string tag, Action<SpriteAtlas> callback)
    {
        StartCoroutine(WaitForAsset(tag, callback));
    }

    private IEnumerator WaitForAsset(string tag, Action<SpriteAtlas> callback)
    {
        while (true)
        {
            // Searches the atlases of every bundle and passes over entries cleared by UnloadBundle
            // or still empty during loading; if no atlas carries the tag, it polls again every 0.3
            // seconds with no limit.
            var atlas = atlases.Where(a => a.Key != null && !a.Value.IsNullOrEmpty())
                .SelectMany(key => key.Value)
                .FirstOrDefault(s => s.tag == tag);
            
            if (atlas != null)
            {
                callback(atlas);
                break;
            }
        
            yield return new WaitForSeconds(0.3f);
        }
    }

    private IEnumerator LoadMainAssets(Action onComplete)
    {
        foreach (var bundle in bundlesToLoadOnStartup)
        {
            yield return StartCoroutine(PutBundleInDictionary(bundle));
        }

        IsMainAssetsLoaded = true;
        onComplete?.Invoke();
    }

    public IEnumerator LoadBundle(string bundle)
    {
        var routine = PutBundleInDictionary(bundle);
        yield return routine == null ? null : StartCoroutine(routine);
    }

    public void LoadBundleSync(string bundle)
    {
        // Only records empty lists; no file is read and loadedBundles is untouched, so
        // HasBundleLoaded stays false.
        PutBundleInDictionarySync(bundle);
    }

    public void UnloadBundle(string bundleName)
    {
        if (!HasBundleLoaded(bundleName))
        {
            return;
        }
        // Unload(true) also destroys objects already loaded from the bundle. Entries are set to
        // null rather than removed, so HasBundleLoaded turns false and a later load can fill them
        // again.
        loadedBundles[bundleName].Unload(true);
        loadedBundles[bundleName] = null;
        bundles[bundleName] = null;
        atlases[bundleName] = null;
    }

    public bool HasBundleLoaded(string bundleName)
    {
        return loadedBundles.ContainsKey(bundleName) && loadedBundles[bundleName] != null;
    }

    public void LoadMainAssetsSync()
    {
        PutBundleInDictionarySync(BUNDLE_LOGIC);
        
        onLoadProgress?.Invoke(1f);
        IsMainAssetsLoaded = true;
    }
    
    private void PutBundleInDictionarySync(string bundle)
    {
        bundles[bundle] = new List<GameObject>();
        atlases[bundle] = new List<SpriteAtlas>();
    }

    private IEnumerator PutBundleInDictionary(string bundle)
    {
        if (HasBundleLoaded(bundle))
        {
            return null;
        }

        // Empty lists are stored at once so lookups made during the load find an entry instead of
        // a missing key.
        bundles[bundle] = new List<GameObject>();
        atlases[bundle] = new List<SpriteAtlas>();

        return LoadBundle(bundle, (bun, atl) =>
        {
            bundles[bundle] = bun;
            atlases[bundle] = atl;
        });
    }
    
    private IEnumerator LoadBundle(string bundleName, Action<List<GameObject>, List<SpriteAtlas>> callback)
    {
        var loadRequest = AssetBundle.LoadFromFileAsync(Path.Combine(Application.streamingAssetsPath, bundleName));
        var previousProgress = 0f;

        do
        {
            yield return null;
            // Only the change since the previous poll is added: a request reporting 0.4 and then
            // 0.9 adds 0.4 and then 0.5.
            previousProgress = AddProgress(loadRequest.progress, previousProgress);
        } while (!loadRequest.isDone);

        if (onLoadProgress != null)
        {
            onLoadProgress.Invoke(loadProgress / bundlesToLoadOnStartup.Count);
        }

        var assetBundle = loadRequest.assetBundle;
        
        if (assetBundle == null)
        {
            Debug.Log("Failed to load AssetBundle " + bundleName);
            // On failure the callback never runs, so the bundle keeps its empty lists and is not
            // marked as loaded.
            yield break;
        }

        var assetLoadRequest = assetBundle.LoadAllAssetsAsync();
        // Registered before its assets finish loading, so HasBundleLoaded already reports true
        // during the asset phase.
        loadedBundles[bundleName] = assetBundle;
        
        previousProgress = 0f;

        do
        {
            yield return null;
            previousProgress = AddProgress(assetLoadRequest.progress, previousProgress);
        } while (!assetLoadRequest.isDone);

        var prefabsList = new List<GameObject>();
        var atlasList = new List<SpriteAtlas>();

        foreach (var asset in assetLoadRequest.allAssets)
        {
            if (asset is GameObject prefab)
            {
                prefabsList.Add(prefab);
            }
            else if (asset is SpriteAtlas atlas)
            {
                atlasList.Add(atlas);
            }
        }

        callback(prefabsList, atlasList);
    }

    private float AddProgress(float progress, float previousProgress)
    {
        // Both the file phase and the asset phase of every bundle feed this total, which is
        // divided by the startup bundle count.
        loadProgress += progress - previousProgress;
        
        onLoadProgress?.Invoke(loadProgress / bundlesToLoadOnStartup.Count);

        return progress;
    }

    public GameObject GetAsset(string bundleName, string assetName)
    {
        // A bundle name that was never stored makes the dictionary indexer throw; an asset name
        // with no match returns null.
        return bundles[bundleName].Find(asset => asset.name.Equals(assetName));
    }

    private void OnDestroy()
    {
        AssetBundle.UnloadAllAssetBundles(true);
    }
}
