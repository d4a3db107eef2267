using UnityEngine;
using UnityEngine.UI;
using Telnoza.Game.SDK;

/// <summary>
/// 基于unity的webview插件
/// 使用插件地址â https://github.com/gree/unity-webview
/// </summary>
public class WebView : MonoBehaviour
{
    public GameObject panel;
    public Sprite sprite_default_close;

    private WebViewObject webView;

    private WebViewObject noContentWebView;

    public void OpenURL_NoContent(string url)
    {
        GameObject webViewObject = new GameObject("WebViewObject_Hide");

        webView = webViewObject.AddComponent<WebViewObject>();
        noContentWebView = webView;
        webView.Init(null, false, "", null, null, null, false, null);
        webView.SetVisibility(false);
        webView.SetMargins(0, (int)(Screen.height * 0.07777778f), 0, 0);

        webView.LoadURL(url);

        LoadingUtil.Instance.Show();
        Invoke("HideLoading", 5);
    }

    private void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            HideLoading();
        }
    }

    /// <summary>
    /// 关闭loading
    /// </summary>
    public void HideLoading()
    {
        if (noContentWebView != null)
        {
            DestroyImmediate(noContentWebView.gameObject);
        }
        LoadingUtil.Instance.Hide();
    }

    /// <summary>
    /// webview加载指定链接
    /// </summary>
    public void OpenURL(string url)
    {
        panel.SetActive(true);
        this.panel.transform.Find("Header").GetComponent<RectTransform>().anchoredPosition = new Vector2(1, 0);
        this.panel.transform.Find("Header/TextTitle").GetComponent<Text>().text = "";
        this.panel.transform.Find("Header/ImgClose").GetComponent<Image>().sprite = this.sprite_default_close;
        this.panel.transform.Find("Header/ImgClose").GetComponent<Image>().SetNativeSize();

        GameObject webViewObject = new GameObject("WebViewObject");
        webView = webViewObject.AddComponent<WebViewObject>();

#if UNITY_EDITOR
        webView.Init(null, false, "", null, null, null, false, null);
#else
        webView.Init(null, false, "", null, null, null, false, null);
#endif
        webView.SetVisibility(true);
        webView.SetMargins(0, (int)(Screen.height * 0.07777778f), 0, 0);

        webView.LoadURL(url);
    }

    /// <summary>
    /// 打开一个带标题的网页
    /// </summary>
    /// <param name="url">链接</param>
    /// <param name="sprite_close">关闭按钮图片</param>
    /// <param name="title">标题文本</param>
    /// <param name="headerPos">webview页眉内容的位置</param>
    public void OpenURL(string url, Sprite sprite_close, string title, Vector3 headerPos)
    {
        
        panel.SetActive(true);
        this.panel.transform.Find("Header").GetComponent<RectTransform>().anchoredPosition = headerPos;
        this.panel.transform.Find("Header/ImgClose").GetComponent<Image>().sprite = sprite_close;
        this.panel.transform.Find("Header/ImgClose").GetComponent<Image>().SetNativeSize();
        this.panel.transform.Find("Header/TextTitle").GetComponent<Text>().text = title;

        GameObject webViewObject = new GameObject("WebViewObject");
        webView = webViewObject.AddComponent<WebViewObject>();

#if UNITY_EDITOR
        webView.Init(null, false, "", null, null, null, false, null);
#else
        webView.Init(null, false, "", null, null, null, false, null);
#endif
        webView.SetVisibility(true);
        webView.SetMargins(0, (int)(Screen.height * 0.07777778f), 0, 0);

        webView.LoadURL(url);
    }

    /// <summary>
    /// 关闭按钮的回调
    /// </summary>
    public void OnClickBackBtn()
    {
        panel.SetActive(false);
        Destroy(GameObject.Find("WebViewObject"));
    }
}
