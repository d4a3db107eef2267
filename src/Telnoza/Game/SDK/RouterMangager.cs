using UnityEngine;

namespace Telnoza.Game.SDK
{
    public class RouterMangager : TSingleton<RouterMangager>
    {
        private RouterMangager()
        {
        }

        /// <summary>
        /// Opens the URL.
        /// </summary>
        /// <param name="url">URL.</param>
        public void OpenURL(string url)
        {
            WebViewUtil.Instance.OpenURL(url);
        }

        /// <summary>
        /// Opens the URL.
        /// </summary>
        /// <param name="url">URL.</param>
        /// <param name="sprite_close">Sprite close.</param>
        /// <param name="title">Title.</param>
        /// <param name="headerPos">Header position.</param>
        public void OpenURL(string url, Sprite sprite_close, string title, Vector2 headerPos)
        {
            WebViewUtil.Instance.OpenURL(url,sprite_close,title, headerPos);
        }

        /// <summary>
        /// Jumps to mail.
        /// </summary>
        /// <param name="email">Email.</param>
        /// <param name="subject">Subject.</param>
        /// <param name="body">Body.</param>
        public void JumpToMail(string email, string subject, string body)
        {
            Torvator.UBase.Instance.EmailFeedBack(email, subject, body);
        }

        /// <summary>
        /// 打开隐私协议
        /// </summary>
        public void OpenPrivacyPolicy()
        {
            var url = PolicyManager.Instance.GetPrivacyPolicy();
            if (string.IsNullOrEmpty(url))
            {
                Debug.LogError("请配置隐私协议链接");
                return;
            }

            OpenURL(url);
        }

        /// <summary>
        /// 打开用户协议
        /// </summary>
        public void OpenUserAgreement()
        {
            var url = PolicyManager.Instance.GetUserAgreement();
            if (string.IsNullOrEmpty(url))
            {
                Debug.LogError("请配置用户协议链接");
                return;
            }

            OpenURL(url);
        }
    }
}
