/*
 * Profile response whose activation and update times and other values all arrive as strings.
 */
using System;

namespace Telnoza.Game.SDK
{
    [Serializable]
    public class UserProfileResult : WResponseBase
    {
        public string first_activate_time;
        public string last_rdau_30d;
        public string la_ltv;
        public string update_time;
        public string activate_time;
        public string la_rw_ed;
        public string m3d_rw_ecpm;
    }
}
