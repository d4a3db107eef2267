/*
 * Holds share settings for a share button: ShareData pairs the button's ShareFromType with an
 * optional reward and rank. Awake builds data with both set to zero, and Start clears earlier
 * listeners before binding the click handler.
 */
using Telnoza.Game.SDK;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Telnoza.Game.SDK
{
    public class ShareData
    {
        public ShareFromType type;
        public int rank = 0;
        public float reward = 0;

        /// <summary>
        /// The parameter order is type, reward, rank, unlike the order of the fields.
        /// </summary>
        public ShareData(ShareFromType type, float reward = 0f, int rank = 0)
        {
            this.type = type;
            this.reward = reward;
            this.rank = rank;
        }
    }

    public class ShareButton : MonoBehaviour
    {
        public ShareFromType type;
        public GameObject goTips1;
        public GameObject goTips2;
        public Button btnShare;

        ShareData shareData;
        private void Awake()
        {
            SetShareData();
        }

        // Start is called before the first frame update
        void Start()
        {
            btnShare.onClick.RemoveAllListeners();
            btnShare.onClick.AddListener(OnShareClick);
        }

        /// <summary>
        ///   Set the share parameter.
        /// </summary>
        public void SetShareData(float reward = 0, int rank = 0)
        {
            this.shareData = new ShareData(type,  reward, rank);
        }

        private void OnShareClick()
        {
            Dictionary<string, object> dic = new Dictionary<string, object>();
        }
    }
}
