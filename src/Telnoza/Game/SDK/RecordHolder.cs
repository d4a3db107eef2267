/*
 * Keeps the last withdrawal's token, amount and order number in static state and appends them to
 * every usage event sent through Record. Events after a Save carry that order's context until the
 * next Save replaces it.
 */
using System.Collections.Generic;
using Torvator;

namespace Telnoza.Game.SDK
{
    /**
     *  存储数据并且发送数据到数据统计平台
     */
    public class RecordHolder
    {
        private static Dictionary<string, string> _p;

        public static void Save(string token, int amount, string orderNo)
        {
            _p = new Dictionary<string, string>();
            _p.Add("tk", token);
            _p.Add("mt", amount.ToString());
            _p.Add("od", orderNo);
        }

        public static void Record(string path, Dictionary<string, string> @params)
        {
            if (@params == null)
            {
                @params = new Dictionary<string, string>();
            }

            if (_p != null)
            {
                foreach (var item in _p)
                {
                    // The entries are added into the caller's own dictionary, and a caller key of
                    // tk, mt or od makes Add throw.
                    @params.Add(item.Key, item.Value);
                }
            }

            UBase.Instance.Usage.Record(path, @params);
        }
    }
}
