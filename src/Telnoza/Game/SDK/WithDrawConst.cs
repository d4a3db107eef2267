/*
 * Shared constants for the withdraw SDK: request key strings, claim-mode ints, red packet and
 * reward type strings, progress label formats, star display names and trigger keys. It also has a
 * helper that reads the stored WeChat token. Callers pass these values instead of literals;
 * DailyRedPacketDlgController, for example, uses redpacket as the task type. GetName ties the
 * trigger-key region to the star-name region, so a key added there needs a matching case.
 */
using uframework;
using Torvator;
using UnityEngine;

namespace Telnoza.Game.SDK
{
    public class WithDrawConst
    {
        /// <summary>
        /// Request key names; each value equals its constant's name.
        /// </summary>
        public const string api_version = "api_version";
        public const string query_coin = "query_coin";
        public const string goods = "goods";
        public const string order = "order";
        public const string refine_star = "refine_star";
        public const string bonus_rank = "bonus_rank";
        public const string invite_bind = "invite_bind";
        public const string invite_info = "invite_info";
        public const string invite_reward = "invite_reward";
        public const string activate_bonus_star = "activate_bonus_star";
        public const string set_grade = "set_grade";
        public const string risk = "risk";
        public const string ship_level_reward = "ship_level_reward";
        public const string add_coin = "add_coin";
        public const string hit_color_egg = "hit_color_egg";
        public const string merge_reward = "merge_reward";
        public const string pg_grade_reward = "pg_grade_reward";
        public const string sign = "sign";
        public const string do_task = "do_task";
        public const string do_task_new = "do_task_new";
        public const string add_energy = "add_energy";
        public const string clock_in = "clock_in";
        public const string order_record = "order_record";
        public const string query_grade_reward = "query_grade_reward";
        public const string springcash_rank_list = "springcash_rank_list";
        public const string springcash_race = "springcash_race";
        public const string springcash_rank_award = "springcash_rank_award";
        public const string springcash_redpacket_award = "springcash_redpacket_award";
        public const string user_profile = "user_profile";

        #region 奖励类型定义
        /// <summary>
        /// Claim modes as ints, used where a reward can be taken directly or after watching an ad.
        /// </summary>
        public const int direct_get = 0;             // 直接领取
        public const int ad_get = 1;                 // 广告领取

        // 红包类型
        public const string first_login = "first_login";
        /// <summary>
        /// Red packet source types, compared as plain strings.
        /// </summary>
        public const string redpacket_ufo = "redpacket_ufo";
        public const string star = "star";
        public const string active = "active";
        public const string draw = "draw";
        /// <summary>
        /// Passed as the task type when an online red packet is claimed through DoTask.
        /// </summary>
        public const string redpacket = "redpacket";
        public const string online = "online";
        public const string grade = "grade";
        public const string other = "other";

        // 通用类型
        public const string normal = "normal";
        /// <summary>
        /// General reward categories alongside normal.
        /// </summary>
        public const string timelimit = "timelimit";

        public const string newgrade = "newgrade";
        public const string universe = "universe";
        public const string cow_grade = "cow_grade";
        public const string tech_grade = "tech_grade";


        // 三个量的进度条表达式
        public const string conditionStage = "通关第<color={2}>{0}/{1}</color>大关";
        public const string conditionOre = "所需提现券：<color={2}>{0}/{1}</color>";
        public const string conditionCoin = "所需红包币：<color={2}>{0}/{1}</color>";
        public const string conditionClockIn = "累计登录<color={2}>{0}/{1}</color>天";
        public const string conditionInvite = "邀请有效好友<color={2}>{0}/{1}</color>位";

        public static string GetWechatToken()
        {
            // Reads PlayerPrefs key WeixinToken and returns an empty string when nothing was
            // stored.
            return PlayerPrefs.GetString("WeixinToken", "");
        }

        #endregion

        #region 通用奖励类型
        public const string freespin = "freespin";
        public const string wam = "wam";
        public const string offearing = "offearning";
        public const string book = "book";
        /// <summary>
        /// taskActive holds the same value as active, so the two match each other in comparisons.
        /// </summary>
        public const string taskActive = "active";
        public const string onemore = "onemore";
        public const string smallfreespin = "smallfreespin";
        public const string smallluckbox = "smallluckbox";
        public const string bigluckbox = "bigluckbox";
        public const string withdrawnaga = "withdrawnaga";
        public const string zhuiguang = "zhuiguang";
        public const string zhuiguang_install = "zhuiguang_install";
        public const string zhuiguang_activate = "zhuiguang_activate";
        #endregion

        #region 升星显示
        /// <summary>
        /// Display names returned by GetName for the star trigger keys.
        /// </summary>
        public const string zhihuiStar = "智慧星";
        public const string caifuStar = "财富星";
        public const string caihuaStar = "才华星";
        public const string qinfenStar = "勤奋星";
        public const string qianliStar = "潜力星";
        public static string GetName(string name)
        {
            // Maps a trigger key to its star display name; the fenhong name is written inline, and
            // an unknown key gives an empty string. The case labels refer to the const keys below,
            // and they must stay const because switch cases need constants.
            switch (name)
            {
                case qinfen:
                    return qinfenStar;
                case qianli:
                    return qianliStar;
                case caihua:
                    return caihuaStar;
                case zhihui:
                    return zhihuiStar;
                case caifu:
                    return caifuStar;
                case fenhong:
                    return "分红星";
                default:
                    return "";
            }
        }
        #endregion

        #region 触发条件
        /// <summary>
        /// Trigger keys; the five star keys plus fenhong are the inputs GetName recognises.
        /// </summary>
        public const string up_level = "up_level";
        public const string get_award = "get_award";
        public const string slot = "slot";
        public const string qinfen = "qinfen";
        public const string qianli = "qianli";
        public const string caihua = "caihua";
        public const string zhihui = "zhihui";
        public const string caifu = "caifu";
        public const string fenhong = "fenhong";
        #endregion
    }
}
