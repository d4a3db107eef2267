/*
 * Supplies user-facing text and feedback mail fields. The static fields are writable, so the
 * getters return whatever they hold at the time of the call.
 */
using Torvator;

namespace Telnoza.Game.SDK
{
	public class TextConst
	{
		//**************广告文本常量start******************
        public static string VIDEO_NO_CACHE = "亲，视频请求失败，请稍后再试~";
        public static string VIDEO_NO_CACHE_2 = "亲，视频加载中，请稍后再试~";
        public static string VIDEO_NOT_READY_TITLE = "哎呀...";
        public static string VIDEO_NOT_READY = "抱歉主人，视频溜走了，请稍后再试吧。";
       

		//**************广告文本常量end******************

		public static string FEED_BACK_EMAIL = "support@studio.example";

        public static string FEED_BACK_SUBJECT = "问题反馈";

        public static string FEED_BACK_BODY = "";

        /// <summary>
        /// On Android or iOS the subject embeds the app name and a platform tag, and on any other
        /// platform it falls back to FEED_BACK_SUBJECT.
        /// </summary>
        public static string GetFeedbackSubject()
        {
            if (Platform.Android)
            {
                return "【" + Utility.GetAppName() + " Android】反馈";
            }
            else if (Platform.IOS)
            {
                return "【" + Utility.GetAppName() + " IOS】反馈";
            }
            else
            {
                return FEED_BACK_SUBJECT;
            }
        }

        public static string GetFeedBackBody()
        {
            return FEED_BACK_BODY;
        }
    }
}
