/*
 * Callback types shared by the SDK calls: success with data, failure with an error code, plain and
 * boolean callbacks, and a success-or-fail listener. It also holds the WeChat user fields and a
 * permission callback that supplies, grants and denies permission lists.
 */
using System.Collections.Generic;

namespace Telnoza.Game.SDK
{
    public delegate void onSuccess<T>(T data);

    public delegate void onFail(int errorCode);

    public delegate void CommonCallback();

    public delegate void BoolCallBack(bool value);

    public interface IEncourageListener
    {
        void OnSuccess();
        void OnFail(int errorCode);
    }

    public class WeChatUserInfo
    {
        public string weixin_ext;
    }

    public class WeChatExt
    {
        public string nickname;
        public string headimgurl;
    }
}

namespace Torvator
{
    public interface IPermissionCallback
    {
        List<string> permissions();
        void onGranted(List<string> permissions);
        void onDenied(List<string> permissions);
    }
}
