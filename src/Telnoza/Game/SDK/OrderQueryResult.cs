/*
 * Order query response: a message plus Orders entries, each with an order number, string creation
 * and update times, status, amount and error text.
 */
using System;
using System.Collections.Generic;

namespace Telnoza.Game.SDK
{
    [Serializable]
    public class OrderQueryResult : WResponseBase
    {
        public string message;
        public List<Orders> orders;
    }

    [Serializable]
    public class Orders
    {
        public string order_no;
        public string create_at;
        public string update_at;
        public string status;
        public int amount;
        public string error_message;
    }
}
