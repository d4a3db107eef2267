using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Telnoza.Game.SDK
{
    /// <summary>
    /// All params are sent as encrypted params.
    /// </summary>
    [Serializable]
    public class WithDrawRequestBodyV2
    {
        public string data;
        private bool hasReset = false;
        //Only for the Unity checking the params are correct before sending
        public Dictionary<string, object> paramsDic;

        public WithDrawRequestBodyV2(Dictionary<string, object> @params)
        {
            if (@params == null || @params.Count <= 0) return;
            paramsDic = @params;
            data = EncryptHelper.set(JsonConvert.SerializeObject(@params));
        }

        /// <summary>
        /// 1. We need reset the _sign because build-in time changed. It means different users are not in the same timezones.
        /// 2. We need build the body when serving the API, for the platform postion. Those params are different.
        /// </summary>
        /// <returns></returns>
        public bool ResetBody()
        {
            if (hasReset) return false;
            hasReset = true;
            if (paramsDic == null || paramsDic.Count <= 0) return false;
            paramsDic.Remove("_sign");
            paramsDic.Add("_sign", WithdrawUtil.CreateSign(paramsDic));
            data = EncryptHelper.set(JsonConvert.SerializeObject(paramsDic));

            return true;
        }
    }
}
