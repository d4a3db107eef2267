/*
 * Downloads with UnityWebRequest. AsyncImageDownload puts a picture from a URL into an Image as a
 * sprite; WebRequestDownloadItem saves a URL's text (privacy policy, user agreement) to a file in
 * the given folder and hands the file path to its callback.
 */
using System;
using System.Collections;
using System.IO;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

namespace Telnoza.Game.SDK
{
    /// <summary>
    /// Hosts the image-download coroutines. Each call runs its own request, so two calls for the
    /// same Image end with whichever one finishes last.
    /// </summary>
    public class AsyncImageDownload : MonoSingletonBase<AsyncImageDownload>
    {
        public void SetAsyncImage(string url, Image image)
        {
            StartCoroutine(DownloadImage(url, image));
        }

        IEnumerator DownloadImage(string url, Image image)
        {
            using (UnityWebRequest request = UnityWebRequestTexture.GetTexture(url))
            {
                yield return request.SendWebRequest();
                // On any request error the warning is logged and the Image keeps its old sprite;
                // no callback reports the failure.
                if (!string.IsNullOrEmpty(request.error))
                {
                    Log.LogWarning("==> image download fail: " + url + " " + request.error);
                    yield break;
                }
                Texture2D texture = DownloadHandlerTexture.GetContent(request);
                // The Image is checked after the wait because it may have been destroyed while the
                // request was running.
                if (image != null)
                {
                    // The sprite covers the whole texture, with its pivot at the centre and 100
                    // pixels per unit.
                    image.sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f), 100);
                }
            }
        }
    }

    public class WebRequestDownloadItem
    {
        private string url;
        private string path;

        public WebRequestDownloadItem(string url, string path)
        {
            this.url = url;
            this.path = path;
        }

        public void StartDownload(Action<string> onDone)
        {
            CoroutineHelper.Instance.StartCoroutine(Download(onDone));
        }

        IEnumerator Download(Action<string> onDone)
        {
            using (UnityWebRequest request = UnityWebRequest.Get(url))
            {
                yield return request.SendWebRequest();
                // On error onDone is never called, so a caller waiting on it gets no signal.
                if (!string.IsNullOrEmpty(request.error))
                {
                    Log.LogWarning("==> download fail: " + url + " " + request.error);
                    yield break;
                }
                // The file name is the URL's last segment with any query cut off, so
                // "docs/policy.html?v=2" is saved as policy.html, and two URLs with the same name
                // overwrite each other.
                string filePath = Path.Combine(path, Path.GetFileName(url.Split('?')[0]));
                FileUtils.CreateDirectory(filePath);
                File.WriteAllText(filePath, request.downloadHandler.text);
                // Runs only after the file has been written, and receives its full path.
                onDone(filePath);
            }
        }
    }
}
