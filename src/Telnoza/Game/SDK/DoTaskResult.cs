/*
 * Task completion response: every coin-query field plus the reward granted for the task.
 */
namespace Telnoza.Game.SDK
{   
    public class DoTaskResult: QueryCoinResult{
        public int reward_num;
    }
}
