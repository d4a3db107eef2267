/*
 * Request body that submits an invite code alongside the base body fields.
 */
using System;

namespace Telnoza.Game.SDK
{
    [Serializable]
    public class InvitationBody : WBodyBase
    {
        public string invite_code;
    }
}
