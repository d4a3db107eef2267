/*
 * Moves the game between scenes behind a curtain cover. The public Show methods record a target
 * main scene or a secondary overlay scene, then ask SceneCover to close. When OnSceneCoveredAction
 * runs, it chooses one of four actions: unload the overlay, load the overlay additively, swap the
 * main scene, or just reopen the cover. A main-scene swap unloads the current scene, releases and
 * loads asset bundles worked out from the enum name, drops any overlay, loads the new scene
 * additively and raises onSceneSwitched. Every load and unload coroutine ends by uncovering, and
 * the Escape key either leaves the overlay or asks to exit.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameSceneManager : MonoBehaviour
{
    public delegate void OnSceneSwitched(Scenes scene);

    [HideInInspector] public SceneCover sceneCover;

    /// <summary>
    /// Cleared by SwitchScene and set back to true by SceneCover.SceneUncoveredEvent once the cover
    /// has opened.
    /// </summary>
    public bool isSceneLoaded =  false;
    private int targetSceneIndex;
    private int lastSceneIndex;
    /// <summary>
    /// Scenes.Logo (0) here means no secondary scene is requested; the index is reset to it after
    /// every overlay unload.
    /// </summary>
    private int secondarySceneIndex;

    public Scene CurrentScene { get; private set; }
    public bool isSecondarySceneLoaded { get;private set; }

    public OnSceneSwitched onSceneSwitched { get; set; }

    public enum Scenes
    {
        Logo = 0,
        Loader = 1,
        Title = 2,
        BattleTutorial = 3,
        BattleLand1 = 4,
        BattleLand2 = 5,
        BattleLand3 = 6,
        BattleLand4 = 7,
        BattleLand5 = 8,
        BattleLand6 = 9,
        Kingdom = 10
    }

    public void ShowTitle()
    {
        SwitchScene(Scenes.Title);
    }

    public void ShowKingdom()
    {
        ShowSecondaryScene(Scenes.Kingdom);
    }

    public void ShowLastScene()
    {
        // lastSceneIndex is the target that was active before the latest SwitchScene, so this
        // swaps back one step, e.g. Title then BattleLand1 returns to Title.
        SwitchScene((Scenes) lastSceneIndex);
    }

    private void SwitchScene(Scenes scene)
    {
        isSceneLoaded = false;
       
        if (GameService.PopupsManager != null)
        {
            GameService.PopupsManager.HideAll();
        }

        // Setting last before target lets OnSceneCoveredAction detect a switch to the scene that
        // is already the target, since both indices are then equal.
        lastSceneIndex = targetSceneIndex;
        targetSceneIndex = (int) scene;
        
        sceneCover.CoverScene();
    }

    private void ShowSecondaryScene(Scenes scene)
    {
        // Only the secondary index changes; target and last stay as they are, so the main scene is
        // left loaded under the overlay.
        secondarySceneIndex = (int) scene;

        if (GameService.PopupsManager != null)
        {
            GameService.PopupsManager.HideAll();
        }

        sceneCover.CoverScene();
    }

    public void ShowCurrentLandScene()
    {
        SwitchScene(GameService.LandsManager.ActiveLand.landScene);
    }

    public void OnSceneCoveredAction()
    {
        // Example: on BattleLand2 with Kingdom loaded, ShowCurrentLandScene sets last = target =
        // 5, so only the overlay is unloaded and the land scene stays.
        if (isSecondarySceneLoaded && targetSceneIndex == lastSceneIndex)
        {
            StartCoroutine(UnloadSecondaryScene());
            return;
        }

        // An overlay that has been requested but is not loaded yet takes priority over any pending
        // main-scene change.
        if (secondarySceneIndex != (int) Scenes.Logo && !isSecondarySceneLoaded)
        {
            StartCoroutine(LoadSecondaryScene());
        }
        else if (targetSceneIndex != lastSceneIndex)
        {
            StartCoroutine(LoadScene(targetSceneIndex));
        }
        else
        {
            // Nothing needs loading, so the cover just reopens.
            sceneCover.UncoverScene();
        }
    }

    private IEnumerator LoadSecondaryScene()
    {
        AsyncOperation async = SceneManager.LoadSceneAsync(secondarySceneIndex,
            LoadSceneMode.Additive);

        while (!async.isDone) yield return null;

        isSecondarySceneLoaded = true;

        sceneCover.UncoverScene();
    }

    private IEnumerator UnloadSecondaryScene()
    {
        AsyncOperation unloadOperation = SceneManager.UnloadSceneAsync(secondarySceneIndex);

        while (!unloadOperation.isDone) yield return null;

        secondarySceneIndex = (int) Scenes.Logo;
        isSecondarySceneLoaded = false;

        sceneCover.UncoverScene();
    }

    private IEnumerator LoadScene(int sceneBuildIndex)
    {
        // Checked before the old scene's bundles are released; UnloadBundles keeps any bundle in
        // this list, so going from one battle scene to another never reloads "battle".
        List<string> neededBundles = GetBundlesToLoad(sceneBuildIndex);
        bool hasAllNeededBundlesLoaded = neededBundles
            .TrueForAll(GameService.AssetFactory.HasBundleLoaded);


        int oldSceneBuildIndex = CurrentScene.buildIndex;
        // A build index of -1 means CurrentScene does not refer to a loaded scene yet, as on the
        // first load, so there is nothing to unload.
        if (oldSceneBuildIndex != -1)
        {
            AsyncOperation unloadOperation = SceneManager.UnloadSceneAsync(CurrentScene);

            while (!unloadOperation.isDone) yield return null;
            UnloadBundles(oldSceneBuildIndex, neededBundles);
        }

        if (!hasAllNeededBundlesLoaded)
        {
            yield return LoadBundles(sceneBuildIndex);
        }

        // Any overlay is removed before the new main scene loads, and its index returns to the
        // Logo value.
        if (isSecondarySceneLoaded)
        {
            AsyncOperation unloadOperation = SceneManager.UnloadSceneAsync(secondarySceneIndex);

            while (!unloadOperation.isDone) yield return null;

            secondarySceneIndex = (int) Scenes.Logo;
            isSecondarySceneLoaded = false;
        }
       
        AsyncOperation async = SceneManager.LoadSceneAsync(sceneBuildIndex, LoadSceneMode.Additive);

        while (!async.isDone) yield return null;
               
        // CurrentScene is looked up only after loading finishes, so the next swap unloads this
        // scene.
        CurrentScene = SceneManager.GetSceneByBuildIndex(sceneBuildIndex);
        
        if (onSceneSwitched != null)
        {
            onSceneSwitched((Scenes) sceneBuildIndex);
        }

        sceneCover.UncoverScene();
    }

    private IEnumerator LoadBundles(int index)
    {
        List<string> bundles = GetBundlesToLoad(index);
        foreach (var bundle in bundles)
        {
            yield return GameService.AssetFactory.LoadBundle(bundle);
        }
    }

    private void UnloadBundles(int oldSceneIndex, List<string> neededBundles)
    {
        List<string> bundles = GetBundlesToUnload(oldSceneIndex);
        
        bundles.RemoveAll(neededBundles.Contains);
        bundles.ForEach(GameService.AssetFactory.UnloadBundle);
    }

    /// <summary>
    /// Bundles come from the enum name: any name containing "battle" in any case (BattleTutorial,
    /// BattleLand1 to BattleLand6) needs "battle"; Logo, Loader, Title and Kingdom need none.
    /// </summary>
    private List<string> GetBundlesToLoad(int index)
    {

        if (((Scenes)index).ToString().ToLower().Contains("battle"))
        {
            return new List<string>{"battle"};
        }

        return new List<string>();
    }
    
    private List<string> GetBundlesToUnload(int index)
    {
        return GetBundlesToLoad(index);
    }


    // Update is called once per frame
    private void Update()
    {
        // Input is ignored before the game starts and while the cover is closed or closing.
        if (!GameService.GameState.isGameStarted)
        {
            return;
        }

        if (sceneCover.IsCovered)
        {
            return;
        }

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // With an overlay open and no popup showing, Escape goes back to the active land;
            // otherwise, if no popup is visible, it opens the exit popup.
            if (CanGoBackToMainScene())
            {
                ShowCurrentLandScene();
            }
            else if (!GameService.PopupsManager.isPopupVisible)
            {
                ExitGamePopup.CreateExitGamePopup();
            }
        }
    }

    private bool CanGoBackToMainScene()
    {
        return GameService.SceneManager.isSecondarySceneLoaded &&
               !GameService.PopupsManager.isPopupVisible;
    }
}
