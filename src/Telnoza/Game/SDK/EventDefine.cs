/*
 * Names the string IDs used as event keys. Ad events share an "AD::" prefix, while the login and
 * user-info IDs are bare names. The fields are static but not readonly, so code elsewhere can
 * reassign them.
 */
namespace Telnoza.Game.SDK
{
    public class EventDefine
    {
        public static string ADShow = "AD::Show";
        public static string ADClose = "AD::Close";
        public static string ADVideoComplete = "AD::VideoComplete";

        //推广联盟相关
        public static string ADZhuiguangRefresh = "AD::ZhuiguangRefresh";
        public static string ADZhuiguangClicked = "AD::ZhuiguangClicked";
        public static string ADZhuiguangUpdateInfo = "AD::ZhuiguangUpdateInfo";
        public static string ADZhuiguangUpdateList = "AD::ZhuiguangUpdateList";

        public static string LOGIN_SUCCESS = "LOGIN_SUCCESS";
        public static string LOGIN_FAIL = "LOGIN_FAIL";
        public static string UPDATE_USER_INFO = "UPDATE_USER_INFO";

    }
}
