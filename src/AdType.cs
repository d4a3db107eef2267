using UnityEngine;

/// <summary>
/// the type of ad
/// </summary>
public enum AdType
{
    /// <summary>
    /// 视频广告,激励入口同这个广告配置
    /// </summary>
    VIDEO,

    /// <summary>
    /// 插屏广告
    /// </summary>
    INSERT,

    /// <summary>
    /// banner
    /// </summary>
    BANNER,

    /// <summary>
    /// icon
    /// </summary>
    ICON,

    /// <summary>
    /// 模板信息流
    /// </summary>
    TEMPLATE,

    // 红包/赚钱激励入口, 同视频广告配置
    Redpacket = VIDEO,
    Earn = VIDEO,
}
