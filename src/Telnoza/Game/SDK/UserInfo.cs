/*
 * Holds serialized player account fields. Two checks both require id_card and name, and differ
 * only in a third test: a UserVerify flag, or a non-empty ali_account.
 */
using System;
using UnityEngine;

namespace Telnoza.Game.SDK
{
    [Serializable]
    public class UserInfo
    {
        public string id_card;

        public long user_id;

        public string name;

        public string phone;

        public string ali_account;

        public bool HasUserIdCard()
        {
            // Empty strings fail the same as null; user_id and phone play no part in either check.
            if (!string.IsNullOrEmpty(id_card)
                && !string.IsNullOrEmpty(name)
                && UserVerify.HasYunWxPaySuccess)
                return true;

            return false;
        }

        public bool HasUserZFB()
        {
            if (!string.IsNullOrEmpty(id_card)
                && !string.IsNullOrEmpty(name)
                && !string.IsNullOrEmpty(ali_account))
                return true;

            return false;
        }

    }
}
