/*
 * Serializable user profile with a nickname and avatar URL. It includes the empty BaseDataModel
 * base that it and UserActionData derive from.
 */
using System;
using Telnoza.Game.SDK;
using UnityEngine;

namespace Telnoza.Game.SDK
{
    [Serializable]
    public class UserData : BaseDataModel
    {
        public string nick_name;
        public string avatar;

        public UserData()
        {
        }

        public UserData(string nick_name, string avatarUrl)
        {
            this.nick_name = nick_name;
            this.avatar = avatarUrl;
        }
    }

    [Serializable]
    public class BaseDataModel
    {

    }
}
