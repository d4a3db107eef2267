/*
 * Shows the user's cash-packet coin balance on the withdraw button and keeps it current through
 * two EventManager events. A plain update refreshes the number, and the animation-done event also
 * pulses it. Listeners are added in Start and removed in OnDestroy with the same handlers. Once a
 * second, Update shows the withdraw bubble with WithDrawManager's tip text whenever that tip is
 * non-empty. Clicking opens the withdraw dialog and logs the click.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using uframework;
using Torvator;
using Telnoza.Game.SDK;

public class BtnWithDraw : MonoBehaviour
{
    public Text textRedpacketCoin;

    public GameObject withdrawTipsGo;
    public GameObject canWithDrawGo;
    public Text withDrawBubbleText;
    public RectTransform rectWithdrawTips;
    private float TimeTick = 0;
    DG.Tweening.Sequence redCoinTargetSq;

    void Start()
    {
        UpdateRedpacketCoin(TSingleton<WithDrawManager>.Instance.info.GetUserCoin());
        TSingleton<EventManager>.Instance.AddEventListener(EncourageEventDefine.UPDATE_REDPACKET_COIN, OnUpdateRedPacketCoin);
        TSingleton<EventManager>.Instance.AddEventListener(EncourageEventDefine.UPDATE_REDPACKET_COIN_ANIM_DONE, OnUpdateRedPacketCoinAnimDone);
    }

    void OnDestroy()
    {
        // Removing the same delegates stops the manager from calling into this component after it
        // is destroyed.
        TSingleton<EventManager>.Instance.RemoveEventListener(EncourageEventDefine.UPDATE_REDPACKET_COIN, OnUpdateRedPacketCoin);
        TSingleton<EventManager>.Instance.RemoveEventListener(EncourageEventDefine.UPDATE_REDPACKET_COIN_ANIM_DONE, OnUpdateRedPacketCoinAnimDone);
    }

    private void OnUpdateRedPacketCoin(object sender, System.EventArgs e)
    {
        UpdateRedpacketCoin(TSingleton<WithDrawManager>.Instance.info.GetUserCoin());
    }

    private void OnUpdateRedPacketCoinAnimDone(object sender, System.EventArgs e)
    {
        UpdateRedpacketCoin(TSingleton<WithDrawManager>.Instance.info.GetUserCoin());
        RedcoinTargetAni();
    }


    // Update is called once per frame
    void Update()
    {
        // The tip check runs once per accumulated second of deltaTime rather than on every frame.
        if (TimeTick >= 1)
        {
            TimeTick = 0.0f;
            // 气泡
            string withDrawTip = TSingleton<WithDrawManager>.Instance.GetWithDrawTip();
            bool tipVisible = !string.IsNullOrEmpty(TSingleton<WithDrawManager>.Instance.GetWithDrawTip());

            canWithDrawGo.SetActive(tipVisible);
            if (tipVisible)
            {
                withDrawBubbleText.text = withDrawTip;
            }

            int leftDeadSeconds = 0;

            withdrawTipsGo.SetActive(leftDeadSeconds > 0);
        }
        else
        {
            TimeTick += Time.deltaTime;
        }
    }

    public void OnWithDrawClick()
    {
        DialogStateManager.Instance.OpenDialog<DlgWithDrawNewState>();
        UBase.Instance.Usage.Record(UsageConst.pv_homepageWithdrawCashClick);
    }

    public void UpdateRedpacketCoin(int count)
    {
        textRedpacketCoin.text = count.ToString();
    }

    public void RedcoinTargetAni()
    {
        // Invoke looks the method up by its name string, so renaming _RedcoinTargetAni breaks this
        // call without a compile error.
        Invoke("_RedcoinTargetAni", 0.0f);
    }

    void _RedcoinTargetAni()
    {
        // Killing the previous sequence lets back-to-back events restart the pulse instead of
        // stacking scale tweens.
        if (redCoinTargetSq != null)
        {
            redCoinTargetSq.Kill();
        }
        redCoinTargetSq = DG.Tweening.DOTween.Sequence();
        // The text scales to 1.5 over 0.2 s and then back to 1.0 over 0.2 s, a 0.4 s pulse in
        // total.
        redCoinTargetSq.Append(textRedpacketCoin.transform.DOScale(1.5f, 0.2f))
        .Append(textRedpacketCoin.transform.DOScale(1.0f, 0.2f));
        redCoinTargetSq.PlayForward();
    }
}
