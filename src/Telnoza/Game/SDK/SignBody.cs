/*
 * Sign-in request body sending an ad flag alongside the base fields.
 */
using System;

namespace Telnoza.Game.SDK
{
    [Serializable]
    public class SignBody : WBodyBase
    {
        public int ad;
    }
}
