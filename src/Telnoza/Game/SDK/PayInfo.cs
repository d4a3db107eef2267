/*
 * Carries one withdrawal request: the goods item, the amount, and the callbacks that UserVerify
 * and the pay-way dialog call when it finishes.
 */
namespace Telnoza.Game.SDK
{
    using System;

    [Serializable]
    public class PayInfo
    {
        public int goodsId;
        public int amount;
        public int good_type;
        public Premise onePremise;
        public onSuccess<WithdrawInfo> onSuccess;
        public onFail onFail;
        public string source;
        public bool isV3;
        public bool isInvited;
        public long invitees_id;
        public int sortIndex;
    }
}
