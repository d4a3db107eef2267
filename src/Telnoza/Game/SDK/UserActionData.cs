/*
 * An analytics record for a user action on a page. The constructor stamps the app version and page
 * name, and ClickAd records the ad-click time. Trigger fills the action and task names and links
 * the event to the previous triggered event. That link uses a static timestamp shared by all
 * instances.
 */
using System;
using Telnoza.Game.SDK;

namespace Telnoza.Game.SDK
{
    [Serializable]
    public class UserActionData : BaseDataModel
    {
        public string version = "";
        public string c_page = "";
        public string c_action = "";
        public string t_name = "";
        public string t_s_name = "";
        public int level;                   //游戏等级──星球编号
        public long c_timestamp;             //当前这条事件的时间戳
        public long l_timestamp;             //上一条事件的时间戳
        public long a_timestamp;             //广告被点击的时间戳

        /// <summary>
        /// Static and not serialized, so it chains events across all instances; the first Trigger
        /// in a run gets l_timestamp 0.
        /// </summary>
        [NonSerialized]
        private static long last_timestamp; //当前用户可见的最近一条行为

        [NonSerialized]
        private static string game_version;

        public UserActionData(string pageName)
        {
            if (string.IsNullOrEmpty(game_version))
            {
                // Read once and cached for later instances; a null version becomes an empty
                // string.
                game_version = UnityEngine.Application.version ?? "";
            }

            version = game_version;
            // Strips the instantiation suffix, e.g. Panel(Clone) becomes Panel, so copies report
            // the same page name.
            c_page = pageName.Replace("(Clone)", "");
        }

        public void ClickAd()
        {
            a_timestamp = WithdrawUtil.GetTimeStamp(true);
        }

        public void Trigger(string AdName, string taskName)
        {
            c_action = AdName;
            t_name = taskName;

            c_timestamp = WithdrawUtil.GetTimeStamp(true);
            l_timestamp = last_timestamp;
            // Updated after l_timestamp is copied, so the next Trigger sees this event's time.
            last_timestamp = c_timestamp;
        }
    }
}
