/*
 * Shows the gift list. It picks one of three layouts by entry count, records an impression and a
 * usage event for each entry, and displays the daily energy reward. ADZhuiguangUpdateInfo marks
 * matching entries as -1 by package name. ADZhuiguangUpdateList re-checks the list: install
 * entries whose app is now installed become mediaType 1, and the dialog closes and runs its
 * callback when every entry is -1. Listeners are added in Awake and removed in OnPreDestroy, which
 * also deletes the stored clicked-item preference.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Torvator;
using uframework;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Telnoza.Game.SDK
{
    [RequireComponent(typeof(ScaleDialogAnimate))]
    public class DlgZGAdGiftUIController : AnimateDialogController<ScaleDialogAnimate>
    {
        public ZGAppList appList;
        /// <summary>
        /// bg, desc and maxCouponNum use index 0 for one entry, 1 for two and 2 for any other
        /// count; ShowAnim reads bg at each desc index.
        /// </summary>
        public GameObject[] bg;
        public GameObject[] desc;
        public Text[] maxCouponNum;
        public Text[] sgTxt;
        public GameObject title;
        public Button btnClose;

        private List<IconAdInfo> infoList;
        private CommonCallback closeCallback;

        public override string[] actions { get { return new string[] { "DlgClose" }; } }
        
        protected override void Awake()
        {
	        // Registered once per controller lifetime and removed again in OnPreDestroy.
	        EventManager.Instance.AddEventListener(EventDefine.ADZhuiguangUpdateInfo, OnInfoUpdate);
	        EventManager.Instance.AddEventListener(EventDefine.ADZhuiguangUpdateList, OnListUpdate);
        }

        public void InitUI()
        {
	        appList.Init();
        }
	    public void SetData(List<IconAdInfo> list, CommonCallback callback)
	    {
		    bool hasInstallArr = false;
		    closeCallback = callback;
		    // e.g. 1 entry activates bg[0], 2 entries activate bg[1], and 0 or 3 and more entries
		    // activate bg[2].
		    bg[0].SetActive(list.Count == 1);
		    bg[1].SetActive(list.Count == 2);
		    bg[2].SetActive(list.Count != 1 && list.Count != 2);
		    infoList = list;
		    appList.UpdateList(list);
		    // The list stays hidden and transparent until ShowAnim fades it in.
		    appList.gameObject.SetActive(false);
		    appList.GetComponent<CanvasGroup>().alpha = 0;
		    foreach (var info in list)
		    {
			    // mediaType 0 reports to the install ad space and any other value reports to the
			    // open space.
			    var ad = info.mediaType == 0 ? AdZhuiguangHelper.Instance.adSpaceInstall : AdZhuiguangHelper.Instance.adSpaceOpen;
			    UBase.Instance.Ads.recordIconAdListItemImpression(ad, info.id);
			    if (info.mediaType == 0)
			    {
				    hasInstallArr = true;
			    }
			    
			    Dictionary<string, object> map = new Dictionary<string, object>();
			    map.Add("appName", info.packageName);
			    // 0 records the install-show event, 1 or 2 record the experience-show event, and
			    // other values record nothing.
			    if (info.mediaType == 0)
			    {
				    UBase.Instance.Usage.Record(UsageConst.v_appName_surprisedGiftInstallShow, map);
			    }
			    else if (info.mediaType == 1 || info.mediaType == 2)
			    {
				    UBase.Instance.Usage.Record(UsageConst.v_appName_surprisedGiftExperienceShow,
					    map);
			    }
		    }

		    // The reward key is zhuiguang_install if any entry is mediaType 0; e.g. one install
		    // entry among three is enough.
		    var zgEnergy =
			    WithDrawManager.Instance.info.GetDailyEnergyReward(hasInstallArr ? "zhuiguang_install" : "zhuiguang_activate");

		    maxCouponNum[0].text = $"x{zgEnergy}";
		    maxCouponNum[1].text = $"x{zgEnergy}";
		    maxCouponNum[2].text = $"x{zgEnergy}";
		    
		    title.SetActive(false);
		    title.transform.localScale = new Vector3(1.1f, 1.1f, 1f);
		    title.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0);
		    
		    btnClose.gameObject.SetActive(false);
		    StartCoroutine(ShowAnim());

		    // Every sgTxt line shows the same prompt containing the app's name.
		    foreach (var txt in sgTxt)
		    {
			    txt.text = $"请务必允许 \"{Torvator.Utility.GetAppName()}\" 安装应用";
		    }
	    }

	    private IEnumerator ShowAnim()
	    {
		    yield return new WaitForSeconds(0.7f);
		    title.SetActive(true);
		    title.transform.DOScale(1f, 0.6f);
		    title.GetComponent<Image>().DOColor(new Color(1f, 1f, 1f, 1f), 0.6f);
		    yield return new WaitForSeconds(0.6f);
		    appList.gameObject.SetActive(true);
		    appList.GetComponent<CanvasGroup>().DOFade(1f, 0.5f);
		    yield return new WaitForSeconds(0.5f);
		    // Descriptions appear only for the active layout at 1.8s (0.7 + 0.6 + 0.5), and the
		    // close button appears at 4.8s.
		    for (int i = 0; i < desc.Length; i++)
		    {
			    if (bg[i].activeSelf)
			    {
				    desc[i].GetComponent<Image>().color = new Color(1f, 1f, 1f, 0);
				    desc[i].SetActive(true);
				    desc[i].GetComponent<Image>().DOColor(new Color(1f, 1f, 1f, 1f), 0.05f);
			    }
		    }
		    yield return new WaitForSeconds(3f);
		    btnClose.gameObject.SetActive(true);
	    }

	    private void UpdateList()
	    {
		    // An entry switched to 1 in this pass is not -1, so it does not count as empty.
		    int emptyCount = 0;
		    foreach (var info in infoList)
		    {
			    if (info.mediaType == 0 && UBase.Instance.Ads.IsAppInstalled(info.packageName))
			    {
				    info.mediaType = 1;
			    }
			    else if (info.mediaType == -1)
			    {
				    emptyCount += 1;
			    }
		    }

		    // When every entry is -1 the dialog closes and the callback runs; an empty list also
		    // passes this test, since 0 equals 0.
		    if (emptyCount == infoList.Count)
		    {
				DialogStateManager.Instance.CloseDialog<DlgZGAdGiftState>();
				closeCallback?.Invoke();
		    }
		    else
		    {
			    appList.UpdateList(infoList);
		    }
	    }
	    
	    private void OnListUpdate(object sender, System.EventArgs e)
	    {
		    UpdateList();
	    }

	    private void OnInfoUpdate(object sender, System.EventArgs e)
	    {
		    if (e is ObjArgs)
		    {
			    ObjArgs args = (ObjArgs)e;
			    IconAdInfo info = (IconAdInfo)args.data;
			    
			    // Only removals (-1) are applied, by matching packageName; the list is redrawn
			    // later, when ADZhuiguangUpdateList fires.
			    if (info.mediaType == -1)
			    {
				    foreach (var item in infoList)
				    {
					    if (info.packageName.Equals(item.packageName))
					    {
						    info.mediaType = -1;
						    item.mediaType = -1;
					    }
				    }
			    }
		    }
	    }

	    protected override void OnPreDestroy()
	    {
		    EventManager.Instance.RemoveEventListener(EventDefine.ADZhuiguangUpdateList, OnListUpdate);
		    EventManager.Instance.RemoveEventListener(EventDefine.ADZhuiguangUpdateInfo, OnInfoUpdate);
		    base.OnPreDestroy();
		    // Clears the stored clicked-item preference after the event listeners are removed.
		    PrefsUtils.DeleteKey(AdZhuiguangHelper.ZG_CLICKED_ITEM_INFO);
	    }
    }
}
