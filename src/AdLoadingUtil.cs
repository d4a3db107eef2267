/*
 * Gives callers Show and Hide for the ad loading overlay. Each call is queued through
 * UnitThreadUtil.QueueOnMainThread instead of running inline. The overlay prefab is instantiated
 * under the common canvas on first use and then reused.
 */
using UnityEngine;
using Telnoza.Game.SDK;

/// <summary>
/// 广告loading外部调用工具类
/// </summary>
public class AdLoadingUtil : CommonCanvasScript<AdLoadingUtil>
{
    GameObject _gameObject = null;

    /// <summary>
    /// 显示广告loading
    /// </summary>
    public void Show(int adSpace)
    {
        UnitThreadUtil.QueueOnMainThread(() => {
            AdLoading screen = GetLayoutScript();
            if (screen != null)
            {
                screen.Show(adSpace);
            }
        }, 0);
    }

    /// <summary>
    /// 隐藏
    /// </summary>
    public void Hide(bool reward = false, int energyCount = 1)
    {
        UnitThreadUtil.QueueOnMainThread(() => {
            AdLoading screen = GetLayoutScript();
            if (screen != null)
            {
                screen.Hide(reward, energyCount);
            }
        }, 0);
    }

    private AdLoading GetLayoutScript()
    {
        // Without the canvas, nothing is created, and Show or Hide do nothing beyond this log.
        if (_commonCanvasTransform == null)
        {
            Debug.LogError("_commonCanvasTransform is null...");
            return null;
        }

        if (_gameObject == null)
        {
            // The instance is cached, so later calls reuse it rather than spawning another.
            _gameObject = Instantiate(PrefabLoader.LoadLoadingAdLayoutPrefab(), _commonCanvasTransform);
        }

        return _gameObject == null ? null : _gameObject.GetComponent<AdLoading>();
    }
}
