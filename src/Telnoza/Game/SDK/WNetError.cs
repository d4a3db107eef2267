/*
 * Defines the callback result wrapper and the base response fields the request layer reads:
 * error_code, time_unix, data and _timestamp.
 */
using System;
using UnityEngine;

namespace Telnoza.Game.SDK
{
    public class WNetResult<T>
    {
        public T response;
        public int code;
        public string msg = "";
    }

    [Serializable]
    public class WResponseBase : BaseModel
    {
        public string msg;
        public string result_message;
        public long time_unix;

        public long _timestamp;
        public string data;
    }
}
