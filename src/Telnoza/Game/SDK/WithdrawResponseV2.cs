using System;
using UnityEngine;

namespace Telnoza.Game.SDK
{
    [Serializable]
    public class WithdrawResponseV2<M> where M : BaseModel
    {
        public string data;
        public M response;
        public string code;
        public string msg;
        public string msg1;
        /// <summary>
        ///  Decode the response content. No matter how convert it from data or response, use response to copy the response.
        /// </summary>
        public M GetResult()
        {
            if (string.IsNullOrEmpty(data)) return default(M);
            string decodeData = EncryptHelper.get(data);
            if (string.IsNullOrEmpty(decodeData)) return default(M);
            response = JsonUtility.FromJson<M>(decodeData);
            return response;
        }
    }
}
