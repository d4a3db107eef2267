/*
 * Adds string event names for encouragement features to those inherited from EventDefine, and
 * defines UpdateArgs, an EventArgs that carries one long number with an event.
 */
namespace Telnoza.Game.SDK {
    public class EncourageEventDefine: EventDefine {
        /// <summary>
        /// Each value equals its field name, so the names stay distinct as long as the field names
        /// do.
        /// </summary>
        public static string SHOW_LANDING_DIALOG = "SHOW_LANDING_DIALOG";

        //7日签到
        public static string UPDATE_7DAY_TARGET_LIST = "UPDATE_7DAY_TARGET_LIST";
        public static string UPDATE_7DAY_TASK_LIST = "UPDATE_7DAY_TASK_LIST";
        public static string UPDATE_NEW_STAGE = "UPDATE_NEW_STAGE";
        public static string UPDATE_UNUSUAL_GIFT_BOX = "UPDATE_UNUSUAL_GIFT_BOX";
        public static string UPDATE_TASK_WALL = "UPDATE_TASK_WALL";

        public static string UPDATE_COUPON = "UPDATE_COUPON";

        public static string UPDATE_REDPACKET_COIN = "UPDATE_REDPACKET_COIN";
        public static string UPDATE_REDPACKET_COIN_ANIM = "UPDATE_REDPACKET_COIN_ANIM";
        public static string UPDATE_REDPACKET_COIN_ANIM_DONE = "UPDATE_REDPACKET_COIN_ANIM_DONE";
    }

    /// <summary>
    /// Holds a single long set once in the constructor, for listeners that need a count with the
    /// event.
    /// </summary>
    public class UpdateArgs : System.EventArgs {
        public long num;
        public UpdateArgs(long num) {
            this.num = num;
        }
    }
}
