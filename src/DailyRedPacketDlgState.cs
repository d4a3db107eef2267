/*
 * Opens the daily red packet dialog: OnEnter turns the server's sign-in info and reward list into
 * LandingDlgData and hands it to the controller. Confirm closes this dialog and opens the sign
 * reward dialog, whose two callbacks call Sign with 1 or 0. The sign result is then written back
 * into the same LandingDlgData objects. HasRedDot lets other code show a badge while today is
 * unsigned.
 */
using System.Collections.Generic;
using uframework;
using Torvator;
using UnityEngine;
using Telnoza.Game.SDK;

public class DailyRedPacketDlgState : DialogStateBase<DailyRedPacketDlgController>
{

    LandingDlgData dlgData;

    SignInfo signInfo;
    public override string PrefabPath
    {
        get
        {
            return "Prefabs/Dialogs/DlgDailyRedPacket";
        }
    }

    public override void OnEnter(object Data = null)
    {
        base.OnEnter(Data);
        List<LandingItemData> items = new List<LandingItemData>();
        var signRewards = TSingleton<WithDrawManager>.Instance.info.GetSignRewardLists();
        signInfo = TSingleton<WithDrawManager>.Instance.info.GetSignInfo();
        // Day within the current cycle, in 1..max, or 0 before the first sign: with max 7,
        // sign_days 9 gives 2, sign_days 14 gives 7 and sign_days 0 gives 0.
        var curDay = signInfo.sign_days % signInfo.max_sign_days == 0 && signInfo.sign_days != 0 ? signInfo.max_sign_days : signInfo.sign_days % signInfo.max_sign_days;
        // A finished cycle with today unsigned means a new cycle starts, so every day is unsigned
        // and day one is marked as today.
        if (curDay == signInfo.max_sign_days && signInfo.today_sign == false)
        {
            for (int i = 0; i < signRewards.Count; i++)
            {
                var item = new LandingItemData(false, signRewards[i].coin, i == 0);
                items.Add(item);
            }

        }
        else
        {
            for (int i = 0; i < signRewards.Count; i++)
            {
                // Days before curDay count as signed. Today is index curDay - 1 if signed today,
                // else curDay; with curDay 2 and today unsigned, indexes 0 and 1 are signed and
                // index 2 is today.
                var item = new LandingItemData(i < curDay, signRewards[i].coin, (i == curDay - 1 && signInfo.today_sign) || (i == curDay && signInfo.today_sign == false));
                items.Add(item);
            }
        }
        // Today's reward is signRewards[curDay], clamped to the last entry: with 7 rewards and
        // curDay 7 it uses index 6.
        dlgData = new LandingDlgData(items, new LandingItemData(signInfo.today_sign, signRewards[curDay >= signRewards.Count ? signRewards.Count - 1 : curDay].coin,true));


        DialogController.SetData(dlgData);
        Dictionary<string, object> d = new Dictionary<string, object>();
        d["day"] = signInfo.sign_days;
        UBase.Instance.Usage.Record(UsageConst.pv_dailyRedPacketPopShow, d);
        // Saves the reached online stage to prefs on every open.
        PrefsUtils.SetInt("DailyOnlineRedPackageCanReceiveMaxStage", TSingleton<OnlineRedPacketManager>.Instance.GetReachStage());
    }

    public override void OnResume(object Data = null)
    {
    }

    public override void OnUpdate()
    {
    }

    public override bool OnAction(string action, object Data = null)
    {
        // Base actions get the first chance; only confirm and close are handled here, and both
        // close the dialog.
        if (base.OnAction(action, Data))
        {
            return true;
        }
        switch (action)
        {
            case DialogAction.DlgComfirm:
                ChangeState(null);
                HandleSignClick();
                break;
            case DialogAction.DlgClose:
                ChangeState(null);
                break;
            default:
                Debug.LogWarning("==> " + action + "  not exist in current dialog");
                return false;
        }
        return true;
    }

    private void HandleSignClick()
    {
        var coin = TSingleton<WithDrawManager>.Instance.info.GetUserCoin();
        // Passes today's coin, the user's coin, the ad coin and sign_days; the first callback
        // signs with ad set to 1, the second with 0.
        DialogStateManager.Instance.OpenDialog<LandingRedPacketDlgState>(new LandingRedPacketDlgController.DlgData(dlgData.today.coin, coin, TSingleton<WithDrawManager>.Instance.info.GetSignInfo().ad_coin, signInfo.sign_days, new CommonCallback(() =>
        {
            Sign(1);

        }), new CommonCallback(() =>
        {
            Sign(0);

        })));
    }

    private void Sign(int ad){
        TSingleton<WithDrawManager>.Instance.action.Sign(ad, (onSuccess<SignResult>)((SignResult Data) =>
        {
            SignInfo si = Data.sign_info;
            // Recomputes the cycle day from the new sign_days and marks the days before it as
            // signed; because 0 % max is 0, this formula maps 0 to max_sign_days.
            var curDay = si.sign_days % si.max_sign_days == 0 ? si.max_sign_days : si.sign_days % si.max_sign_days;
            for (int i = 0; i < dlgData.items.Count; i++)
            {
                dlgData.items[i].hasSigned = i < curDay;
            }
            dlgData.today.hasSigned = si.today_sign;
            var dic = new Dictionary<string, object>();
            dic["day"] = si.sign_days;
            UBase.Instance.Usage.Record(UsageConst.v_day_redCoinSignIn, dic);
        }
        ), ((int errorcode) =>
        {
        }
        ));
    }

    /// <summary>
    /// True when sign info exists and today is unsigned; null info gives false.
    /// </summary>
    public static bool HasRedDot(){
        SignInfo si = TSingleton<WithDrawManager>.Instance.info.GetSignInfo();
        return si != null && !si.today_sign;
    }
}
