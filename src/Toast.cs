/*
 * Displays short pop-up messages one at a time. showQueue enqueues a message when one is on screen
 * or others are waiting, so arrival order is kept. show drops pending messages and replaces the
 * current one at once. Each message scales and fades in, then floats up and fades out, and the
 * completion callback dismisses it and starts the next queued message.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// 提示框
/// </summary>
public class Toast : MonoBehaviour
{
    public Text Parent;
    public Text Text;
    public GameObject Background;
    public Image BgImg;

    Vector3 OriginalPosition;

    Sequence AnimSequence;

    Queue<string> queueMessages = new Queue<string>();

    /// <summary>
    /// This flag is static, so every Toast instance shares it.
    /// </summary>
    static bool isShowing = false;

    void Start()
    {
        OriginalPosition = transform.position;
    }

    public void showQueue(string msg){
        // The queue is checked as well, so a new message cannot jump ahead of ones still waiting.
        if (isShowing || queueMessages.Count > 0){
            queueMessages.Enqueue(msg);
        }else{
            showMessage(msg); 
        }
    }

    void showMessage(string msg){
        if (Background.activeSelf){
            CancelInvoke("_Dismiss");
        }
        Background.SetActive(true);
        Text.gameObject.SetActive(true);
        Parent.text = msg;
        Text.text = msg;

        ShowAnim();
    }

    public void show(string msg)
    {
        queueMessages.Clear();
        showMessage(msg);
    }

    /// <summary>
    /// 执行动画逻辑
    /// </summary>
    void ShowAnim()
    {
        isShowing = true;
        if (AnimSequence != null)
        {
            AnimSequence.Kill();
            AnimSequence = null;
        }
        
        transform.localScale = new Vector3(0.9f,0.9f,0.9f);
        transform.position = new Vector3(OriginalPosition.x, OriginalPosition.y, OriginalPosition.z);
        BgImg.color = new Color(1, 1, 1, 0);
        Text.color = new Color(1, 1, 1, 0);
        Parent.color = new Color(1, 1, 1, 0);

        AnimSequence = DOTween.Sequence();

        // The Append after the 1.2 s Insert starts at 1.2 s, so the float and fade-out run from
        // 1.2 s to 2.0 s. Its target is OriginalPosition.y + 1 because the position was just
        // reset.
        AnimSequence.Append(transform.DOScale(new Vector3(1,1,1), 0.1f))
        .Append(transform.DOScale(new Vector3(0.9f,0.9f,0.9f), 0.15f))
        .Insert(0, transform.DOMoveY(OriginalPosition.y, 1.2f))
        .Insert(0, BgImg.DOColor(new Color(1, 1, 1, 1), 0.1f))
        .Insert(0, Text.DOColor(new Color(1, 1, 1, 1), 0.1f))
        .Insert(0, Parent.DOColor(new Color(1, 1, 1, 1), 0.1f))

        .Append(transform.DOMoveY(transform.position.y + 1f, 0.8f))
        .Join(BgImg.DOColor(new Color(1, 1, 1, 0), 0.8f))
        .Join(Text.DOColor(new Color(1, 1, 1, 0), 0.8f))
        .Join(Parent.DOColor(new Color(1, 1, 1, 0), 0.8f))
        .OnComplete(()=>{
            Dismiss();
        });
    }

    void Dismiss()
    {
        if (AnimSequence != null)
        {
            AnimSequence.Kill();
            AnimSequence = null;
        }
        Parent.text = "";
        Text.text = "";
        Background.SetActive(false);
        Text.gameObject.SetActive(false);

        // The flag is cleared before dequeuing so that showMessage can set it again for the next
        // message.
        isShowing = false;

        if (queueMessages.Count > 0){
            showMessage(queueMessages.Dequeue());
        }
    }
}
