/*
 * Runs an in-game ad icon that offers rewards for installing or opening advertised apps, using two
 * SDK icon-ad spaces read from config. A timer in Update and a refresh event call LoadIconAd,
 * which clears the cached list and requests both spaces. The nested fetch listener writes each
 * space's result into shared load-state fields and, once both have answered, queues
 * CheckAndShowAdIcon on the main thread. That builds a list of up to three eligible apps, shows
 * the icon and may auto-open the gift dialog. A clicked app is stored, and when focus returns,
 * HandleAfterClick requests the matching energy reward.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Torvator;
using static Torvator.Ads;
using UnityEngine;

namespace Telnoza.Game.SDK {
    public class AdZhuiguangHelper : MonoBehaviour {
        
        /// <summary>
        /// Set in Awake; the static HandleAfterClick reads userActionData through it, so a live
        /// instance must exist when a click is processed.
        /// </summary>
        public static AdZhuiguangHelper Instance;

        //追光入口
        public GameObject goIcon;

        private UserActionData userActionData;

        /// <summary>
        /// Seconds since the last load. Update loads once this passes 60, so starting at 50 makes
        /// the first periodic load happen about ten seconds after start, then roughly every 60
        /// seconds.
        /// </summary>
        private float TimeTick = 50f;

        /// <summary>
        /// Cleared when a load starts so no second load overlaps it. It is set again when both
        /// fetches fail, when the gift dialog closes, or by LoadIconAd's override.
        /// </summary>
        private bool canLoadAd = true;

        /// <summary>
        /// Cached eligible apps, capped at three by GenValidAppsList. GetValidAppsList returns this
        /// same instance, which is also passed as is into the gift dialog data. Clearing it forces
        /// a fresh parse of the SDK data.
        /// </summary>
        private List<IconAdInfo> validList = new List<IconAdInfo>();

        /// <summary>
        /// Holds the realtimeSinceStartup of the last auto popup. Awake writes 0, so each session
        /// starts without a cooldown.
        /// </summary>
        private static string KEY_AUTO_POPUP_COLD_TS = "KEY_AUTO_POPUP_COLD_TS";
        /// <summary>
        /// Prefs key where the clicked app is kept as JSON until HandleAfterClick deletes it.
        /// </summary>
        public static string ZG_CLICKED_ITEM_INFO = "ZG_CLICKED_ITEM_INFO";

        /// <summary>
        /// 安装追光位置id
        /// </summary>
        public int adSpaceInstall => MonoSingletonBase<Encourage>.Instance.Config.installZgTu;
        
        /// <summary>
        /// 开启追光位置id
        /// </summary>
        public int adSpaceOpen => MonoSingletonBase<Encourage>.Instance.Config.openZgTu;

        /// <summary>
        /// Stored in prefs under its own name; AutoPopup does nothing while it is false.
        /// </summary>
        public static bool AdZgAutoPopupUnlock {
            get => PrefsUtils.GetBool(nameof(AdZgAutoPopupUnlock));
            set => PrefsUtils.SetBool(nameof(AdZgAutoPopupUnlock), value);
        }

        public void Awake() {

            Instance = this;
            
            // The refresh event loads with auto popup allowed. The click event comes from the gift
            // dialog and carries the chosen item.
            TSingleton<EventManager>.Instance.AddEventListener(EventDefine.ADZhuiguangRefresh,OnIconUpdate);
            
            TSingleton<EventManager>.Instance.AddEventListener(EventDefine.ADZhuiguangClicked,OnAppItemClicked);
            
            //初始化自动弹出追光奖励冷却时间
            PrefsUtils.SetFloat(KEY_AUTO_POPUP_COLD_TS,0);
            
            // The icon stays hidden until DisplayAdIcon finds at least one eligible app.
            goIcon.SetActive(false);
            userActionData = new UserActionData("Zhuiguang"); 
        }

        private void OnDestroy()
        {
            TSingleton<EventManager>.Instance.RemoveEventListener(EventDefine.ADZhuiguangRefresh,OnIconUpdate);
            
            TSingleton<EventManager>.Instance.RemoveEventListener(EventDefine.ADZhuiguangClicked,OnAppItemClicked);
        }

        private static string adName = "AdZhuiGuangIcon";

        /// <summary>
        /// Fixed minimum gap of 300 seconds between auto popups, measured in realtimeSinceStartup.
        /// </summary>
        public float GetAutoPopColdTime()
        {
            return 300f;
        }

        private void OnIconUpdate(object sender, EventArgs e)
        {
            // Resetting TimeTick keeps the periodic timer from firing again right after this
            // forced load.
            LoadIconAd(true);
            TimeTick = 0;
        }

        private void Update() {
            if(TimeTick > 60) {
                LoadIconAd();
                TimeTick = 0;
            }
            TimeTick += Time.deltaTime;
        }

        private void LoadIconAd(bool autoPopup = false) {
            // Nothing is requested while the consent value is 0.
            if (Torvator.UBase.IsGdprAccepted == 0)
            {
                return;
            }
            // Overrides a blocked state whenever no gift dialog is open and fewer than three apps
            // are cached. A block therefore holds only while the dialog is up or the list is full.
            if (!uframework.DialogStateManager.Instance.IsDialogExist<DlgZGAdGiftState>() && validList.Count < 3)
            {
                canLoadAd = true;
                Debug.Log("==> ad zg: force can load");
            }
            if (!canLoadAd) {
                Debug.Log("==> ad zg: can not load");
                return;
            }
            bool hasInstalledTime = TSingleton<WithDrawManager>.Instance.info.HasDailyEnergyReward("zhuiguang_install");
            bool hasOpenedTime = TSingleton<WithDrawManager>.Instance.info.HasDailyEnergyReward("zhuiguang_activate");
            
            
            // Either daily reward still being available is enough to load. When both are used up,
            // no request is made and the icon keeps its current state.
            if (hasInstalledTime || hasOpenedTime) {
                goIcon.SetActive(false);
                canLoadAd = false;
                loadStateInstall = 0;
                loadStateOpen = 0;
                validList.Clear();
                // Each load resets both load states to pending and builds fresh listeners that
                // carry this load's autoPopup flag, with 0 for the install space and 1 for the
                // open space.
                iconAdFetchListenerInstall = new IconAdFetchListener(this, autoPopup, 0);
                iconAdFetchListenerOpen = new IconAdFetchListener(this, autoPopup, 1);
                // The previous SDK icon list is destroyed before the new requests go out.
                UBase.Instance.Ads.destroyIconAdList();
                StartCoroutine(DelayRequestIconAdList(autoPopup));
                Debug.Log("==> ad zg: load 0");
            }
        }

        private IEnumerator DelayRequestIconAdList(bool autoPopup = false) {
            // WaitForSeconds(0) makes the requests run on a later frame instead of inside the
            // caller.
            yield return new WaitForSeconds(0);
            UBase.Instance.Ads.requestIconAdList(adSpaceInstall, iconAdFetchListenerInstall);
            UBase.Instance.Ads.requestIconAdList(adSpaceOpen, iconAdFetchListenerOpen);
            Debug.Log("==> ad zg: load 1");
            // In the editor the check runs right after requesting, without waiting for the
            // listeners.
            if (Platform.Editor) {
                CheckAndShowAdIcon(autoPopup);
            }
        }
        
        /// <summary>
        /// Called on the main thread by the fetch listener, or directly in the editor. It does
        /// nothing when no eligible app is found; otherwise it shows the icon and, if asked, tries
        /// an auto popup.
        /// </summary>
        public void CheckAndShowAdIcon(bool autoPopup = false)
        {
            Debug.Log("==> ad zg:  check ad Icon");
            List<IconAdInfo> appList = GetValidAppsList();
            if (appList != null && appList.Count > 0)
            {
                Debug.Log("==> ad zg: try show ad Icon success");
                List<IconAdInfo> validAppList = GetValidAppsList();
                if (validAppList.Count > 0)
                {
                    DisplayAdIcon();
                    //自动弹窗
                    if (autoPopup)
                    {
                        AutoPopup();
                    }
                    Debug.Log("==> ad zg: load valid list success : auto " + autoPopup);
                }
                else
                {
                    canLoadAd = true;
                    validAppList.Clear();
                    if (uframework.DialogStateManager.Instance.IsDialogStatePending<DlgZGAdGiftState>())
                    {
                        uframework.DialogStateManager.Instance.RemovePendingDialog<DlgZGAdGiftState>();
                    }
                    Debug.Log("==> ad zg: load no valid one");
                }
            }
        }
        
        /// <summary>
        /// Guards are checked in order: an open gift dialog, the server flag, ten auto popups
        /// already counted in UserInfoManager, then the cooldown.
        /// </summary>
        private void AutoPopup()
        {
            if (uframework.DialogStateManager.Instance.IsDialogExist<DlgZGAdGiftState>())
            {
                return;
            }
            //后台没开启功能
            if (!AdZgAutoPopupUnlock)
            {
                return;
            }
            //判断是否当前次数以达上限
            if (TSingleton<UserInfoManager>.Instance.UserZGAutoPopupCount >= 10)
            {
                return;
            }
            //冷却时间判断
            float lastTimer = PrefsUtils.GetFloat(KEY_AUTO_POPUP_COLD_TS, 0);
            // A stored value of 1 or less means no popup yet this session, so the cooldown is
            // skipped. Example: last popup at 400 s and now 650 s gives 650 < 700, so it waits; at
            // 710 s it proceeds.
            if (Time.realtimeSinceStartup < lastTimer + GetAutoPopColdTime()&&lastTimer>1)
            {
                return;
            }
            Debug.Log("==> ad zg: auto popup");
            PrefsUtils.SetFloat(KEY_AUTO_POPUP_COLD_TS,Time.realtimeSinceStartup);
            OnIconClick("auto", true);
            TSingleton<UserInfoManager>.Instance.UserZGAutoPopupCount++;
        }

        private void DisplayAdIcon()
        {
            Debug.Log("==> ad zg: display ad icon");
            goIcon.SetActive(true);
            // Removing all listeners first keeps repeated displays from stacking click handlers.
            goIcon.GetComponent<UnityEngine.UI.Button>().onClick.RemoveAllListeners();
            goIcon.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(OnMainIconClick);
            Torvator.UBase.Instance.Usage.Record("pv_surprisedGiftEntranceShow");
        }

        private void OnMainIconClick()
        {
            OnIconClick();
        }

        /// <summary>
        /// Returns with no eligible apps. Otherwise it opens the gift dialog, directly or through
        /// AutoOpenDialog, and passes from to name the source.
        /// </summary>
        public void OnIconClick(string from = "mainInterface", bool autoOpen = false) {
            List<IconAdInfo> appList = GetValidAppsList();
            if (appList == null || appList.Count <= 0) {
                return;
            }

            // When the dialog closes, the helper unblocks, hides the icon, drops the cached list,
            // reloads at once and restarts the periodic timer.
            CommonCallback closeCallback = new CommonCallback(() =>
            {
                canLoadAd = true;
                goIcon.SetActive(false);
                validList.Clear();
                LoadIconAd();
                TimeTick = 0;
            });

            if (autoOpen) {
                uframework.DialogStateManager.Instance.AutoOpenDialog<DlgZGAdGiftState>(new DlgZGAdGiftState.DlgData(appList, closeCallback, from));
            }
            else {
                uframework.DialogStateManager.Instance.OpenDialog<DlgZGAdGiftState>(new DlgZGAdGiftState.DlgData(appList, closeCallback, from));
            }
        }

        public bool HasShowedIcon()
        {
            return goIcon.activeSelf;
        }

        private void OnAppItemClicked(object sender, EventArgs e)
        {
            // Only ObjArgs events are handled, and their data must be an IconAdInfo or the cast
            // throws.
            if (e is ObjArgs objArgs)
            {
                userActionData.ClickAd();
                ClickedItem = (IconAdInfo)objArgs.data;
                // The item is kept in prefs while the player is away in the other app;
                // HandleAfterClick deletes it.
                PrefsUtils.SetString(ZG_CLICKED_ITEM_INFO,Newtonsoft.Json.JsonConvert.SerializeObject(ClickedItem));
                if (Platform.Editor) {
                    // In the editor a simulated ad dialog opens, and its callback calls
                    // OnApplicationFocus(true) the way a return to the app would.
                    uframework.DialogStateManager.Instance.OpenDialog<DlgAdSimulateState>(new AdSimulateDlgData(string.Format("追光\n{0}", ClickedItem.packageName), new CommonCallback(()=> OnApplicationFocus(true))));
                }
            }
        }

        /// <summary>
        /// Unity calls this when the app regains focus. A pending clicked item is processed once
        /// and then cleared, so a later focus event finds nothing to handle.
        /// </summary>
        public void OnApplicationFocus(bool focus)
        {
            if (focus)
            {
                if (ClickedItem != null)
                {
                    HandleAfterClick(ClickedItem);
                    ClickedItem = null;
                }
            }
        }

        /// <summary>
        /// Works on a copy so the caller's item stays unchanged. Open types 1 and 2 are rewarded
        /// without further checks, while install type 0 is rewarded only if the package is now
        /// installed. Any other type only clears the saved click.
        /// </summary>
        public static void HandleAfterClick(IconAdInfo _item, bool autoOpen = false)
        {
            IconAdInfo item = _item.Copy();
            int mediaType = item.mediaType;
            if (mediaType == 1 || mediaType == 2)
            {
                // The copy gets mediaType -1 before it is broadcast; originMediaType, set in
                // GenValidAppsList, still holds the listed type.
                item.mediaType = -1;
                ObjArgs e = new ObjArgs();
                e.data = item;
                TSingleton<EventManager>.Instance.DispatchEvent(EventDefine.ADZhuiguangUpdateInfo, null, e);
                // The package is added before the server call so it stays out of later valid
                // lists. The error callback removes it so it can be offered again.
                openedAppList.Add(item.packageName);
                MonoSingletonBase<LoadingUtil>.Instance.Show();
                TSingleton<WithDrawManager>.Instance.action.AddEnergy((res) => {
                    MonoSingletonBase<LoadingUtil>.Instance.Hide();
                    item.value = res.value;
                    if (autoOpen) {
                        uframework.DialogStateManager.Instance.AutoOpenDialog<DlgZGAdGiftRewardState>(item);
                    }
                    else {
                        uframework.DialogStateManager.Instance.OpenDialog<DlgZGAdGiftRewardState>(item);
                    }
                    Dictionary<string, object> dic = new Dictionary<string, object>();
                    dic.Add("number", res.value);
                    dic.Add("type", "zhuiguang_activate");
                    UBase.Instance.Usage.Record(UsageConst.v_number_getOre, dic);
                }, (error) => {
                    MonoSingletonBase<LoadingUtil>.Instance.Hide();
                    openedAppList.Remove(item.packageName);
                    TSingleton<EventManager>.Instance.DispatchEvent(EventDefine.ADZhuiguangUpdateList);
                }, "zhuiguang_activate", adName + "_Open", Instance.userActionData);
                Debug.Log("==> ad zg: after open app");
                // Listeners are told to refresh at once, without waiting for the reward call to
                // answer.
                TSingleton<EventManager>.Instance.DispatchEvent(EventDefine.ADZhuiguangUpdateList);
            }
            else if (mediaType == 0)
            {
                string name = item.packageName;
                // An app that is not yet installed gets no reward call, but listeners still
                // refresh.
                bool installed = UBase.Instance.Ads.IsAppInstalled(name);
                if (installed)
                {
                    MonoSingletonBase<LoadingUtil>.Instance.Show();
                    TSingleton<WithDrawManager>.Instance.action.AddEnergy((res)=>
                    {
                        MonoSingletonBase<LoadingUtil>.Instance.Hide();
                        item.value = res.value;
                        if (autoOpen)
                        {
                            uframework.DialogStateManager.Instance.AutoOpenDialog<DlgZGAdGiftRewardState>(item);
                        }
                        else
                        {
                            uframework.DialogStateManager.Instance.OpenDialog<DlgZGAdGiftRewardState>(item);
                        }
                        Dictionary<string, object> dic = new Dictionary<string, object>();
                        dic.Add("number", res.value);
                        dic.Add("type", "zhuiguang_install");
                        UBase.Instance.Usage.Record(UsageConst.v_number_getOre, dic);
                    },error=> {
                        MonoSingletonBase<LoadingUtil>.Instance.Hide();
                    }, "zhuiguang_install", adName + "_Install", Instance.userActionData);
                }
                Debug.Log("==> ad zg: after install app "+ name + ","+ installed);
                TSingleton<EventManager>.Instance.DispatchEvent(EventDefine.ADZhuiguangUpdateList);
            }
            // Runs for every media type, after the reward request has only been started.
            PrefsUtils.DeleteKey(ZG_CLICKED_ITEM_INFO);
        }

        /// <summary>
        /// Returns the cached list when it is non-empty. Otherwise it parses both SDK spaces,
        /// install first so install offers fill the three slots before open offers, and returns the
        /// list, which may still be empty.
        /// </summary>
        public List<IconAdInfo> GetValidAppsList()
        {
            if (validList.Count > 0)
            {
                return validList;
            }
            string advertisementInfoStr = UBase.Instance.Ads.fetchIconAdList(adSpaceInstall);
            string advertisementInfoStrOpen = UBase.Instance.Ads.fetchIconAdList(adSpaceOpen);
            Debug.Log("==> ad zg: install - " + advertisementInfoStr);
            Debug.Log("==> ad zg: open - " + advertisementInfoStrOpen);
            if (string.IsNullOrEmpty(advertisementInfoStr) && string.IsNullOrEmpty(advertisementInfoStrOpen))
            {
                return validList;
            }
            // Reward availability is read once and applied to both parsed lists.
            bool hasInstalledTime = TSingleton<WithDrawManager>.Instance.info.HasDailyEnergyReward("zhuiguang_install");
            bool hasOpenedTime = TSingleton<WithDrawManager>.Instance.info.HasDailyEnergyReward("zhuiguang_activate");
            if (!string.IsNullOrEmpty(advertisementInfoStr))
            {
                List<IconAdInfo> appList = Newtonsoft.Json.JsonConvert.DeserializeObject<List<IconAdInfo>>(advertisementInfoStr);
                GenValidAppsList(appList, hasInstalledTime, hasOpenedTime);
            }
            if (!string.IsNullOrEmpty(advertisementInfoStrOpen))
            {
                List<IconAdInfo> appList = Newtonsoft.Json.JsonConvert.DeserializeObject<List<IconAdInfo>>(advertisementInfoStrOpen);
                GenValidAppsList(appList, hasInstalledTime, hasOpenedTime);
            }
            Debug.Log("==> ad zg: valid list - " + validList.Count);
            return validList;
        }

        /// <summary>
        /// Appends eligible entries until the list holds three. A limitNum of -1, the default used
        /// by both callers here, means no per-call limit. Example: with an empty list and five
        /// entries where the first is already installed, the next three eligible entries are added
        /// and the loop returns.
        /// </summary>
        private void GenValidAppsList(List<IconAdInfo> list, bool hasInstalledTimes, bool hasOpenTimes, int limitNum = -1)
        {
            if (validList.Count >= 3)
            {
                return;
            }
            int insertCount = 0;
            foreach (var info in list)
            {
                if (limitNum != -1 && insertCount >= limitNum)
                {
                    return;
                }
                if (validList.Count >= 3)
                {
                    return;
                }
    
                // Install offers need the install reward available and the app not yet installed.
                // Open offers need the activate reward and a package not opened this session.
                if (info.mediaType == 0 && !hasInstalledTimes)
                {
                    continue;
                }
    
                if ((info.mediaType == 2 || info.mediaType == 1) && !hasOpenTimes)
                {
                    continue;
                }
    
                if (info.mediaType == 0 && UBase.Instance.Ads.IsAppInstalled(info.packageName))
                {
                    continue;
                }
                
                if ((info.mediaType == 2 || info.mediaType == 1) && openedAppList.Contains(info.packageName))
                {
                    continue;
                }
    
                // Entries are matched by package name, so an app listed in both spaces appears
                // once.
                if (!HasExistInValidList(info))
                {
                    info.originMediaType = info.mediaType;
                    validList.Add(info);
                    insertCount++;
                }
            }
        }

        private bool HasExistInValidList(IconAdInfo info)
        {
            if (validList.Count <= 0)
            {
                return false;
            }
            foreach (var openApp in validList)
            {
                if (openApp.packageName.Equals(info.packageName))
                {
                    return true;
                }
            }
            return false;
        }
        
        /// <summary>
        /// Packages opened for a reward this session. The list is static and not saved, so it is
        /// empty again after a restart.
        /// </summary>
        public static List<string> openedAppList = new List<string>();

        private IconAdFetchListener iconAdFetchListenerInstall;
        private IconAdFetchListener iconAdFetchListenerOpen;
        /// <summary>
        /// Per-space fetch state: 0 pending, 1 succeeded, -1 failed. The listeners write it and
        /// LoadIconAd resets it.
        /// </summary>
        private int loadStateInstall = 0;
        private int loadStateOpen = 0;
        /// <summary>
        /// Item from the last click, kept until the next focus return.
        /// </summary>
        private IconAdInfo ClickedItem;

        /// <summary>
        /// Passes SDK fetch results back to the helper. A mediaType of 0 updates the install state,
        /// and 1 or 2 updates the open state.
        /// </summary>
        private sealed class IconAdFetchListener : IOnFetchCallback
        {
            private AdZhuiguangHelper adIconHelper;
            private bool autoPopup;
            private int mediaType;

            public IconAdFetchListener(AdZhuiguangHelper adIconHelper, bool autoPopup, int mediaType) {
                this.adIconHelper = adIconHelper;
                this.autoPopup = autoPopup;
                this.mediaType = mediaType;
            }

            public void onSuccess()
            {
                if (adIconHelper != null)
                {
                    if (mediaType == 0)
                    {
                        adIconHelper.loadStateInstall = 1;
                    }
                    else if (mediaType == 1 || mediaType == 2)
                    {
                        adIconHelper.loadStateOpen = 1;
                    }
                    CheckAndShow();
                }
            }

            public void onFailed()
            {
                if (adIconHelper != null)
                {
                    if (mediaType == 0)
                    {
                        adIconHelper.loadStateInstall = -1;
                    }
                    else if (mediaType == 1 || mediaType == 2)
                    {
                        adIconHelper.loadStateOpen = -1;
                    }
                    
                    CheckAndShow();
                }
            }

            /// <summary>
            /// Acts only once neither state is pending. If at least one space succeeded, it queues
            /// CheckAndShowAdIcon on the main thread; if both failed, it only re-enables loading.
            /// While one state is still 0, it waits for the other callback.
            /// </summary>
            private void CheckAndShow() {
                if (adIconHelper == null) {
                    return;
                }
                Debug.Log("==> ad zg: check install  = " + adIconHelper.loadStateInstall+", open = "+adIconHelper.loadStateOpen);
                if (adIconHelper.loadStateInstall == 1 && adIconHelper.loadStateOpen == 1) {
                    UnitThreadUtil.QueueOnMainThread(() => {
                        adIconHelper.CheckAndShowAdIcon(autoPopup);
                    });
                }
                else if ((adIconHelper.loadStateInstall == 1 && adIconHelper.loadStateOpen == -1) || (adIconHelper.loadStateInstall == -1 && adIconHelper.loadStateOpen == 1)) {
                    UnitThreadUtil.QueueOnMainThread(() => {
                        adIconHelper.CheckAndShowAdIcon(autoPopup);
                    });
                }
                else if (adIconHelper.loadStateInstall == -1 && adIconHelper.loadStateOpen == -1) {
                    UnitThreadUtil.QueueOnMainThread(() => {
                        adIconHelper.canLoadAd = true;
                        Debug.Log("==> ad zg: load failed");
                    });
                }
            }

            /// <summary>
            /// Dropping the reference turns later callbacks into no-ops.
            /// </summary>
            public  void destroy() {
                adIconHelper = null;
            }
        }
    }
}
