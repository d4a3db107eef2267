/*
 * Keeps local copies of the privacy policy and user agreement pages and tells callers where to
 * read them. The two static URLs are the download sources, and TelnozaGameSDK.Init overwrites them
 * when its config supplies values. Each finished download hands back a file path, which the Cache
 * properties save in prefs. GetPrivacyPolicy and GetUserAgreement prefer a cached file that still
 * exists and otherwise fall back to the remote URL, so they return a usable address whether or not
 * a download has run.
 */
namespace Telnoza.Game.SDK
{
    using UnityEngine;

    public class PolicyManager : TSingleton<PolicyManager>
    {
        public static string URL_Privacy_Policy = "";
        public static string URL_User_Agreement = "";

        public string CachePrivacyPolicy
        {
            // Stored through PrefsUtils so the path survives restarts; each get reads prefs again
            // and returns an empty string when nothing was saved.
            set => PrefsUtils.SetString("CachePrivacyPolicy", value);
            get => PrefsUtils.GetString("CachePrivacyPolicy", "");
        }

        public string CacheUserAgreement
        {
            set => PrefsUtils.SetString("CacheUserAgreement", value);
            get => PrefsUtils.GetString("CacheUserAgreement", "");
        }

        /// <summary>
        /// Download target folder: the persistent data path with every space removed.
        /// </summary>
        private string DefaultPath = Application.persistentDataPath.Replace(" ", "");

        /// <summary>
        /// Private; code in this document reaches the manager only through PolicyManager.Instance.
        /// </summary>
        private PolicyManager()
        {
        }

        public void AutoDownloadPrivacyPolicyAndUserAgreement()
        {
            // Downloads only when the saved path is empty or its file has gone, so a valid cache
            // from an earlier run is kept.
            if (CachePrivacyPolicy == null || CachePrivacyPolicy.Equals("") ||
                !FileUtils.IsFileExist(CachePrivacyPolicy))
            {
                new WebRequestDownloadItem(URL_Privacy_Policy, DefaultPath).StartDownload(path =>
                {
                    CachePrivacyPolicy = path;
                    Debug.Log("==> auto cache : " + path);
                });
            }

            if (CacheUserAgreement == null || CacheUserAgreement.Equals("") ||
                !FileUtils.IsFileExist(CacheUserAgreement))
            {
                new WebRequestDownloadItem(URL_User_Agreement, DefaultPath).StartDownload(path =>
                {
                    CacheUserAgreement = path;
                    Debug.Log("==> auto cache : " + path);
                });
            }
        }

        public void DownloadPrivacyPolicyAndUserAgreement()
        {
            DownloadPrivacyPolicy();
            DownloadUserAgreement();
        }

        /// <summary>
        /// Downloads unconditionally and replaces the saved path with whatever path the callback
        /// reports.
        /// </summary>
        public void DownloadPrivacyPolicy()
        {
            new WebRequestDownloadItem(URL_Privacy_Policy, DefaultPath).StartDownload(path =>
            {
                CachePrivacyPolicy = path;
                Debug.Log("==> cache : " + path);
            });
        }

        public void DownloadUserAgreement()
        {
            new WebRequestDownloadItem(URL_User_Agreement, DefaultPath).StartDownload(path =>
            {
                CacheUserAgreement = path;
                Debug.Log("==> cache : " + path);
            });
        }

        public string GetPrivacyPolicy()
        {
            if (CachePrivacyPolicy == null || CachePrivacyPolicy.Equals("") ||
                !FileUtils.IsFileExist(CachePrivacyPolicy))
            {
                return URL_Privacy_Policy;
            }

            return "file://" + CachePrivacyPolicy;
        }

        public string GetUserAgreement()
        {
            if (CacheUserAgreement == null || CacheUserAgreement.Equals("") ||
                !FileUtils.IsFileExist(CacheUserAgreement))
            {
                return URL_User_Agreement;
            }

            return "file://" + CacheUserAgreement;
        }
    }
}
