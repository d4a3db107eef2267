/*
 * Enums the SDK uses to tag energy sources, withdraw limits, red-dot states, goods and media
 * types, and anti-addiction age, time and network modes. Several have explicit values because they
 * are compared with numbers from the server or passed to an SDK.
 */
namespace Telnoza.Game.SDK
{
    public enum EnergyType
    {
        id_card,
        ads_normal,
        ads_ticket,
        ads_cashrace,
        naga_install,
        naga_activate,
        naga_extra_install,
        naga_extra_activate,
        naga_task_install,
        naga_task_activate
    }

    public enum RecordWithdrawLimitType
    {
        redCoin,
        ore,
        day,
        level,
        countDown
    }

    public enum EarnTogetherRedDotType
    {
        None,
        Simple,
        WithDraw,
        NewInvitees
    }

    // 与服务端商品的 good_type 比较
    public enum GoodsType
    {
        /// <summary>
        /// Only this good_type value is named, so any other server value has no member.
        /// </summary>
        WithdrawRedpacket = 4
    }

    // 与 IconAdInfo.mediaType 比较: 0 安装, 1/2 打开, -1 已完成
    public enum ZGMediaType
    {
        /// <summary>
        /// A mediaType outside -1 to 2 casts to an unnamed value.
        /// </summary>
        Done = -1,
        Install = 0,
        Open = 1,
        UnStable = 2
    }

    public enum ZGAppItemType
    {
        ZGAppendSuccess = 1,
        ZGAppendUnlimited = 2
    }

    public enum ShareFromType
    {
    }

    public enum AniAddictionAgeType
    {
        UnderEight,
        EightToSixteen,
        SixteenToEighteen,
        Adult
    }

    public enum AniAddictionTimeType
    {
        At22PM,
        ForcedAt22PM,
        BeyondPlayMaxTime,
        ForcedOffline,
        FiveMinBefore,
        TrialNeedAuth,
        TrialBeyondOneHour
    }

    // 传给防沉迷 SDK 的 start(mode)
    public enum AntiNetWorkModel
    {
        FormalMode = 0,
        TrialMode = 1
    }
}
