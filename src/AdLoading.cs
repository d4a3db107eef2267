/*
 * Overlay shown while a video ad loads. Show resets colors and position, turns on a rocking
 * spinner and starts a five-second watchdog. Hide either closes the overlay at once or, with a
 * reward, plays a "+N" pop that rises and fades before the object deactivates. The watchdog acts
 * only if no Hide has run since the latest Show. For a nonzero ad space it also shows a not-ready
 * toast, requests the ad again and records usage.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Telnoza.Game.SDK;

/// <summary>
/// 跳转到广告，广告未加载展示等待过程
/// </summary>
public class AdLoading : MonoBehaviour
{
    public GameObject goLoading;
    public GameObject goResult;
    public Image imgResult;
    public Text txtResult;
    Vector3 startPos;
    public GameObject iconObj;
    bool hasHide = false;
    void Awake()
    {
        gameObject.SetActive(false);
        // Captured once so that Reset can move the result image back after IHide has shifted it
        // upward.
        startPos = imgResult.transform.position;
    }

    public void Show(int adSpace)
    {
        hasHide = false;
        StopAllCoroutines();
        imgResult.transform.DOKill();
        imgResult.DOKill();
        txtResult.DOKill();
        gameObject.GetComponent<Image>().DOKill();
        Reset();
        gameObject.SetActive(true);
        goLoading.SetActive(true);

        StartLoadingAnim();

        goResult.SetActive(false);

        StartCoroutine(AutoHide(adSpace));
    }

    void StartLoadingAnim()
    {
        iconObj.transform.DOKill();
        // The icon rotates to 20 degrees on z and back, looping forever. DOKill runs first so a
        // second Show does not stack rotations.
        iconObj.transform.DORotate(new Vector3(0, 0, 20), 0.5f)
        .SetEase(Ease.Linear)
        .SetLoops(-1, LoopType.Yoyo);
    }
    /// <summary>
    /// 自动隐藏
    /// </summary>
    System.Collections.IEnumerator AutoHide(int adSpace)
    {
        // Five one-second waits give the ad about five seconds before the overlay closes itself.
        for (int count = 0; count < 5; count++)
        {
            Debug.Log("==> ad loading auto hide check : "+count+", "+hasHide);
            yield return new WaitForSeconds(1);
        }
        if (!hasHide){

            Hide(false, 0);
            if (adSpace != 0){
                MonoSingletonBase<ToastUtils>.Instance.Show(TextConst.VIDEO_NOT_READY);
                Torvator.UBase.Instance.Ads.Request(adSpace);
                Torvator.UBase.Instance.Usage.Record("AD_AUTO_HIDE_CUSTOM", adSpace + "");
            }
        }
    }

    public void Hide(bool reward, int energyCount)
    {
        // Hiding an overlay that is already inactive does nothing, so repeated Hide calls have no
        // effect.
        if (!gameObject.activeSelf)
        {
            return;
        }
        hasHide = true;
        if (reward)
        {
            goLoading.SetActive(false);
            goResult.SetActive(true);
            // The Y scale starts at zero so that IHide can grow it to full size. An energyCount of
            // 3 reads as "+3".
            imgResult.transform.localScale = new Vector3(1,0,1);
            txtResult.text = string.Format("+{0}", energyCount);
            
            StartCoroutine(IHide());
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    System.Collections.IEnumerator IHide()
    {
        imgResult.transform.DOScale(new Vector3(1,1,1), 0.3f);
        // Timeline: a 0.3 s grow inside a 0.7 s hold, a 0.1 s dip, then a 0.8 s rise and fade. The
        // backdrop fades at 0.7 s into the rise, and the object deactivates about 1.6 s after the
        // start.
        yield return new WaitForSeconds(0.4f + 0.3f);
        float curPosY = imgResult.transform.position.y;
        imgResult.transform.DOMoveY(curPosY - 0.2f, 0.1f);
        yield return new WaitForSeconds(0.1f);
        imgResult.transform.DOMoveY(curPosY + 1.6f, 0.8f);
        imgResult.DOFade(0,0.8f);
        txtResult.DOFade(0,0.8f);
        yield return new WaitForSeconds(0.7f);
        gameObject.GetComponent<Image>().DOFade(0,0.1f);
        yield return new WaitForSeconds(0.1f);
        gameObject.SetActive(false);
    }

    void Reset()
    {
        imgResult.transform.position = startPos;
        // Restores the alphas that IHide fades to zero. The backdrop goes back to black at 175/255
        // opacity.
        gameObject.GetComponent<Image>().color = new Color(0,0,0,175f / 255);
        imgResult.color = new Color(1, 1, 1, 1);
        txtResult.color = new Color(255f / 255, 241f / 255, 87f / 255, 255f / 255);
    }
}
