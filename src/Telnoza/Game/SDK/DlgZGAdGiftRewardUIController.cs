/*
 * Animates the single gift popup in timed stages and wires its buttons according to the entry's
 * mediaType. SetData resets every animated element to hidden and transparent, clears the button
 * listeners, fills the coin tip text and starts ShowAnim. ShowAnim reveals the title, red packet
 * and light. It then shows either the app info with the open button (mediaType 0) or the get
 * button, and shows the close button last. OnOpenClick closes the dialog, marks the entry as
 * mediaType 1, broadcasts ADZhuiguangClicked and reports the click to the ads SDK and usage log.
 */
using System.Collections;
using System.Collections.Generic;
using Torvator;
using uframework;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Telnoza.Game.SDK
{
    [RequireComponent(typeof(ScaleDialogAnimate))]
    public class DlgZGAdGiftRewardUIController : AnimateDialogController<ScaleDialogAnimate>
    {
	    public Text txtTips;
	    public Text txtAppName;
	    public Text txtNum;
	    public Text txtRewardNum;
	    public GameObject goAppInfo;
	    public GameObject goLight;
	    public GameObject goTitle;
	    public GameObject goRedpacket;
	    public GameObject goTips;
	    public Button btnOpen;
	    public Button btnGet;
	    public Button btnClose;
	    public Image imgAppIcon;
	    
	    /// <summary>
	    /// Set by SetData and read later by ShowAnim and OnOpenClick, so SetData must run before
	    /// either of them.
	    /// </summary>
	    private IconAdInfo info;

	    public override string[] actions { get { return new string[] { "DlgClose" }; } }
	    public void SetData(IconAdInfo data)
	    {
		    info = data;
		    
		    btnClose.gameObject.SetActive(false);
		    btnGet.gameObject.SetActive(false);
		    // ShowAnim adds one listener each time it runs, so clearing here stops a reused dialog
		    // from firing its handler twice.
		    btnGet.onClick.RemoveAllListeners();
		    btnOpen.onClick.RemoveAllListeners();

		    goTitle.SetActive(false);
		    // The title starts at 1.1 scale and zero alpha so that ShowAnim's tweens shrink it to
		    // 1 and fade it in.
		    goTitle.transform.localScale = new Vector3(1.1f, 1.1f, 1f);
		    goTitle.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0);
		    
		    goRedpacket.SetActive(false);
		    goRedpacket.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0);
		    
		    goLight.SetActive(false);
		    goLight.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0);
		    
		    goTips.SetActive(false);
		    goTips.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0);
		    
		    goAppInfo.SetActive(false);
		    goAppInfo.GetComponent<CanvasGroup>().alpha = 0;

		    txtNum.text = "";
		    // Shows the user's coin total and its converted money value, both computed from
		    // GetUserCoin.
		    txtTips.text = $"累计红包币{WithDrawManager.Instance.info.GetUserCoin()} ≈ {WithDrawManager.ConvertToMoney(WithDrawManager.Instance.info.GetUserCoin())}元";
		    StartCoroutine(ShowAnim());
	    }
	    
	    private IEnumerator ShowAnim()
	    {
		    // Timeline from start: title at 0.7s, red packet at 1.3s, light at 1.4s, buttons at
		    // 1.5s, close button at 4.5s.
		    yield return new WaitForSeconds(0.7f);
		    goTitle.SetActive(true);
		    goTitle.transform.DOScale(1f, 0.6f);
		    goTitle.GetComponent<Image>().DOColor(new Color(1f, 1f, 1f, 1f), 0.6f);
		    yield return new WaitForSeconds(0.6f);
		    int value = info.value;
		    txtNum.text = $"x{value}";
		    goRedpacket.SetActive(true);
		    goRedpacket.GetComponent<Image>().DOColor(new Color(1f, 1f, 1f, 1f), 0.3f);
		    yield return new WaitForSeconds(0.1f);
		    goLight.SetActive(true);
		    goLight.GetComponent<Image>().DOColor(new Color(1f, 1f, 1f, 1f), 0.3f);
		    yield return new WaitForSeconds(0.1f);
		    // Only mediaType 0 gets the app details and the open-button listener; every other type
		    // gets only the get button.
		    if (info.mediaType == 0)
		    {
			    goAppInfo.SetActive(true);
			    goAppInfo.GetComponent<CanvasGroup>().DOFade(1f, 0.05f);
			    btnGet.gameObject.SetActive(false);
			    btnOpen.onClick.AddListener(OnOpenClick);
			    
			    txtAppName.text = info.title;
			    txtRewardNum.text = $"x{WithDrawManager.Instance.info.GetDailyEnergyReward("zhuiguang_activate")}";
			    // The icon is downloaded only when a URL is present; otherwise the prefab's sprite
			    // stays in imgAppIcon.
			    if (!string.IsNullOrEmpty(info.iconUrl))
			    {
				    AsyncImageDownload.Instance.SetAsyncImage(info.iconUrl, imgAppIcon);
			    }
		    }
		    else
		    {
				goAppInfo.SetActive(false);
				btnGet.gameObject.SetActive(true);
				btnGet.onClick.AddListener(OnGetClick);
		    }

		    yield return new WaitForSeconds(3f);
		    btnClose.gameObject.SetActive(true);
	    }

	    private void OnOpenClick()
	    {
		    // With no daily reward left, the user sees a toast and the dialog stays open.
		    if (!WithDrawManager.Instance.info.HasDailyEnergyReward("zhuiguang_activate"))
		    {
			    MonoSingletonBase<ToastUtils>.Instance.Show("今日奖励已领完，明日再来");
			    return;
		    }
		    // The dialog closes first, and mediaType is set to 1 before the broadcast so that
		    // listeners receive the updated entry.
		    DialogStateManager.Instance.FireAction("DlgClose", null);
		    info.mediaType = 1;
		    ObjArgs args = new ObjArgs();
		    args.data = info;
		    EventManager.Instance.DispatchEvent(EventDefine.ADZhuiguangClicked, null, args);
		    // originMediaType chooses the ad space because mediaType has just been overwritten;
		    // e.g. an entry that started as 0 still reports to adSpaceInstall.
		    var ad = info.originMediaType == 0 ? AdZhuiguangHelper.Instance.adSpaceInstall : AdZhuiguangHelper.Instance.adSpaceOpen;
		    UBase.Instance.Ads.clickIconAdListItemById(ad, info.id);

		    Dictionary<string, object> map = new Dictionary<string, object>();
		    map.Add("appName", info.packageName);
		    UBase.Instance.Usage.Record("v_appName_surprisedGiftGuideExperienceClick", map);
	    }

	    private void OnGetClick()
	    {
		    DialogStateManager.Instance.FireAction("DlgClose", null);
	    }
    }
}
