/*
 * Turns a server error code and an optional message into the text of an error dialog and opens
 * DlgNetErrorState with it. The public ShowDialog queues the work onto the main thread,
 * _ShowDialog chooses the text, and GetMsgByErrorCode holds the fixed table of codes that have
 * built-in messages.
 */
namespace Telnoza.Game.SDK
{
    public class NetErrorUtils
    {
        /// <summary>
        /// 弹窗错误提示
        /// </summary>
        /// <param name="errorCode">错误码</param>
        /// <param name="msg">错误信息</param>
        /// <param name="isLocal">是否是本地错误</param>
        public static void ShowDialog(int errorCode, string msg, bool isLocal = false)
        {
            UnitThreadUtil.QueueOnMainThread(() =>
            {
                _ShowDialog(errorCode, msg, isLocal);
            }, 0f);
        }

        /// <summary>
        /// 弹窗错误提示
        /// </summary>
        /// <param name="errorCode"></param>
        /// <param name="msg"></param>
        /// <param name="isLocal"></param>
        private static void _ShowDialog(int errorCode, string msg, bool isLocal = false)
        {
            // Text for a known code takes priority over the caller's msg; msg is used only when
            // the code is not in the table, and a fixed fallback string is used last. For example,
            // code 2306 with any msg shows the table text, while code 500 with msg "x" shows "x".
            string appendMsg = GetMsgByErrorCode(errorCode);
            if (string.IsNullOrEmpty(appendMsg) && !string.IsNullOrEmpty(msg))
                appendMsg = msg;
            
            if (string.IsNullOrEmpty(appendMsg))
                appendMsg = "网络异常";

            //弹出错误窗口
            NetErrorData netErrorData = new NetErrorData(errorCode, appendMsg, isLocal);
            // The chosen text travels to the dialog inside NetErrorData together with the code and
            // the local flag.
            uframework.DialogStateManager.Instance.OpenDialog<DlgNetErrorState>(netErrorData);
        }

        /// <summary>
        /// 通过错误码获得错误信息
        /// </summary>
        /// <param name="errorCode"></param>
        /// <returns></returns>
        public static string GetMsgByErrorCode(int errorCode)
        {
            // Codes not listed return an empty string, which is exactly what _ShowDialog tests
            // before falling back to the caller's message.
            switch (errorCode)
            {
                case 2303: return "该产品未合法初始化";
                case 2305: return "账号异常";
                case 2306: return "红包奖励已领取";
                case 2307: return "红包币不足，继续收集红包币吧";
                case 2308: return "关卡未达成，继续去闯关吧";
                case 2309: return "提现券不足，看视频获取提现券";
                // Texts containing "\n" display on two lines in the dialog.
                case 2310: return "提现名额已达上限\n每日早上10点重置名额";
                case 2311: return "不满足打卡天数需求";
                case 2312: return "不满足活跃天数限制";
                case 2314: return "每日提现次数已达上限，请明天再来";
                case 2319: return "不满足提现好友邀请要求";
                //微信相关的接口:
                case 3103: return "订单正在处理\n请勿重复提交";
                case 1112: return "请先完成微信实名认证";
                case 3102: return "订单验证失败";
                case 3100: return "打款失败";
                case 3200: return "订单不存在";
                case 3201: return "没有权限查看订单\n(仅有原账号有权限查看)";
                // Codes 1110 and 2305 map to the same text.
                case 1110: return "账号异常";
                case 77001: return "服务出错";
                
                default:
                    return "";
            }
        }
    }
}
