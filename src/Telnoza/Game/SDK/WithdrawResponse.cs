/*
 * Runs the data string through CoreHelper.get and deserializes the output into M. GetResult
 * returns null if either step yields an empty string, and otherwise stores the result in response.
 */
using System; 
using Telnoza.Game.SDK;
using Newtonsoft.Json;

namespace Telnoza.Game.SDK
{
    [Serializable]
    public class WithdrawResponse<M> where M : WithdrawBaseModel
    {
        public string data;

        public M response;

        public string code;

        public string msg;

        public string msg1;

        public M GetResult()
        {
            if (string.IsNullOrEmpty(data))
            {
                return null;
            }

            string json = CoreHelper.get(data);

            if (string.IsNullOrEmpty(json))
            {
                return null;
            }

            // Each successful call replaces response; code, msg and msg1 are never read here.
            response = JsonConvert.DeserializeObject<M>(json);

            return response;
        }
    }
}
