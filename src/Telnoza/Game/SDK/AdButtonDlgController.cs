/*
 * Base for animated dialogs that offer a rewarded-video button: each dialog gets its own retry
 * helper and action record, and ShowRewardAd forwards every argument to that helper.
 */
using UnityEngine;
using UnityEngine.UI;
using uframework;

namespace Telnoza.Game.SDK
{
public abstract class AdButtonDlgController<A> : AnimateDialogController<A> where A : DialogUIAnimateBase
{
    AdRetryHelper retryHelper;
    UserActionData userActionData;

    //reset retryhelper when switch to new dlg
    protected override void Awake()
    {
        // The helper runs its retry coroutines on this dialog, so they stop if the dialog's
        // GameObject is destroyed or deactivated; the action record is keyed by the object's name.
        retryHelper = new AdRetryHelper(this);
        userActionData = new UserActionData(this.name);
    }

    //显示激励视频广告，自动实现请求广告处理
    public void ShowRewardAd(Text btnText, string adName, AdType type, CommonCallback onReward, CommonCallback onFailed = null, bool hasFailNoticeUI = true, CommonCallback onFailedAll = null, int retry = 2, bool addEnengy = true, int energyCount = 1, EnergyType energyType = EnergyType.ads_normal)
    {
        retryHelper.ShowRewardAd(btnText, adName, type, userActionData, onReward, onFailed,hasFailNoticeUI,onFailedAll, retry, addEnegy: addEnengy, energyCount:energyCount, energyType:energyType);
    }

}
}
