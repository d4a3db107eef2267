/*
 * Single task query response: the task name, reward, completion flag and progress.
 */
namespace Telnoza.Game.SDK
{
    public class QueryTaskResult : WResponseBase
    {
        /// 奖励名字
        public string task_name;
        /// 奖励量
        public int reward_num;
        /// 是否完成
        public bool is_done;
        /// 当前进度
        public int limit;
    }
}
