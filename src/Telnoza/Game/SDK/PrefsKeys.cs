/*
 * Holds preference key names as constants. Each value matches its field name, so every caller
 * passes the same text to the store.
 */
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.UI;

namespace Telnoza.Game.SDK
{
    public class PrefsKeys
	{
        public const string NOTIFICATION_ENABLE = "NOTIFICATION_ENABLE";
        public const string video_total = "video_total";
        public const string luckydraw_total = "luckydraw_total";//最多可以抽取的次数,初始=3，转一次减一次
        public const string luckydraw_level = "luckydraw_level";//当前转卡关卡
        public const string video_level= "video_level";//限领视频当前关卡
        public const string AD_COLD_REWARD_TIME = "AD_COLD_REWARD_TIME";

    }
}
