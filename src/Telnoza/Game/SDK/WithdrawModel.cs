/*
 * Serializable data shapes for withdrawal requests and responses. Response types inherit
 * error_code and message from WithdrawBaseModel, and RequestBody packs a parameter map into one
 * data string.
 */
namespace Telnoza.Game.SDK
{
    using System;
    using System.Collections.Generic;

    [Serializable]
    public class WithdrawPlatform
    {
        public string name;
        public string name_show;
        public int priority;
        public bool select;
        public bool disable;
        public bool need_user_verify;
    }

    [Serializable]
    public class WithdrawPlatformResponse: WithdrawBaseModel
    {
        public List<WithdrawPlatform> channels;
        public UserInfo user_info;
    }

	[Serializable]
	public class WithdrawBaseModel
	{
		public string error_code;
        public string message;
	}


	[Serializable]
    public class WithdrawOrder
    {
        public int amount;
        public string orderNo;
        public string notifyUrl;
        public string VerifyUrl;
    }

    [Serializable]
    public class OrderInfo:WithdrawBaseModel
    {
        public string order_no;
    }

    [Serializable]
    public class OrderStatus:OrderInfo
    {
        public string order_no;
        public string order_status;
    }

    [Serializable]
    public class RequestBody
    {
        public string data;

        public RequestBody(Dictionary<string, object> @params)
        {
            // A null or empty map leaves data null, so the body carries no payload.
            if (@params == null || @params.Count <= 0)
                return;
            // The map is serialized to JSON with Newtonsoft, and the result is passed through
            // CoreHelper.set before being stored.
            data = CoreHelper.set(Newtonsoft.Json.JsonConvert.SerializeObject(@params));
            UnityEngine.Debug.Log("");
        }
    }
}
