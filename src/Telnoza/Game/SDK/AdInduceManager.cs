/*
 * Tracks, per ad name, how many rewarded videos were finished so a later prompt can decide whether
 * to push the ad again. Only names in InduceAdNames take part. AddInduceCounter raises the count,
 * IsTriggerInduce reports whether it reached INDUCE_PER_COUNT, and ResetInduce zeroes it. All
 * state is static and shared by every caller.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Telnoza.Game.SDK
{
public class AdInduceManager
{

    private static Dictionary<string, int> induceDic = new Dictionary<string, int>();
    public const int INDUCE_PER_COUNT = 1;
    public const float INDUCE_DURATION = 1.5f;

    private static List<string> InduceAdNames = new List<string>();
    /// <summary>
    /// 激励视频观看成功加计数
    /// </summary>
    /// <param name="adName"></param>
    public static void AddInduceCounter(string adName)
    {
        if (!IsInduceAd(adName))
        {
            return;
        }
        if (!induceDic.ContainsKey(adName))
        {
            induceDic.Add(adName, 0);
        }
        _ = induceDic[adName];
        induceDic[adName]++;
    }

    /// <summary>
    /// 是否是需要诱导的广告
    /// </summary>
    /// <param name="adName"></param>
    /// <returns></returns>
    public static bool IsInduceAd(string adName) {
        return InduceAdNames.Contains(adName);
    }
    /// <summary>
    /// 广告是否可以诱导
    /// </summary>
    /// <param name="adName"></param>
    /// <returns></returns>
    public static bool IsTriggerInduce(string adName)
    {
        if (!IsInduceAd(adName))
        {
            return false;
        }
        if (!induceDic.ContainsKey(adName))
        {
            induceDic.Add(adName, 0);
        }
        // With INDUCE_PER_COUNT at 1, one finished view is enough: a count of 0 returns false, and
        // a count of 1 or more returns true.
        if (induceDic[adName] >= INDUCE_PER_COUNT)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// 观看广告后重置
    /// </summary>
    /// <param name="adName"></param>
    public static void ResetInduce(string adName)
    {
        if (!IsInduceAd(adName))
        {
            return;
        }
        // A name that was never counted has no entry and stays absent here; IsTriggerInduce adds
        // it at 0 when it is first read.
        if (induceDic.ContainsKey(adName))
        {
            induceDic[adName] = 0;
        }
    }
}
}
