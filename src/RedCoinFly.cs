/*
 * The red-coin fly to the withdraw button. UserInfoManager.DropRedCoin (with showFly) dispatches
 * UPDATE_REDPACKET_COIN_ANIM: the coin image moves from its place to the withdraw button, and when
 * the move ends UPDATE_REDPACKET_COIN_ANIM_DONE lets BtnWithDraw show the new balance. The listener
 * is added in Start and removed in OnDestroy with the same handler.
 */
using UnityEngine;
using DG.Tweening;
using uframework;
using Telnoza.Game.SDK;

public class RedCoinFly : MonoBehaviour
{
    public RectTransform coin;
    public RectTransform target;
    public float duration = 0.5f;
    private Vector3 startPosition;

    void Start()
    {
        startPosition = coin.position;
        coin.gameObject.SetActive(false);
        TSingleton<EventManager>.Instance.AddEventListener(EncourageEventDefine.UPDATE_REDPACKET_COIN_ANIM, OnUpdateRedPacketCoinAnim);
    }

    void OnDestroy()
    {
        TSingleton<EventManager>.Instance.RemoveEventListener(EncourageEventDefine.UPDATE_REDPACKET_COIN_ANIM, OnUpdateRedPacketCoinAnim);
    }

    private void OnUpdateRedPacketCoinAnim(object sender, System.EventArgs e)
    {
        coin.DOKill();
        coin.position = startPosition;
        coin.gameObject.SetActive(true);
        coin.DOMove(target.position, duration).OnComplete(() =>
        {
            coin.gameObject.SetActive(false);
            TSingleton<EventManager>.Instance.DispatchEvent(EncourageEventDefine.UPDATE_REDPACKET_COIN_ANIM_DONE);
        });
    }
}
