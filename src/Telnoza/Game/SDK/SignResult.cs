/*
 * Sign-in response: the ad status, reward, updated SignInfo, and the user's coin, energy and grade
 * afterward.
 */
using System;

namespace Telnoza.Game.SDK
{
    [Serializable]
    public class SignResult : WResponseBase
    {
        /// 当前签到任务的广告状态，1表示今天已看奖励翻倍的视频
        public int ad;
        /// 当前签到任务的奖励
        public int reward_num;
        /// 签到任务的信息
        public SignInfo sign_info;
        public int user_coin;
        public int user_energy;
        public int user_grade;
    }
}
