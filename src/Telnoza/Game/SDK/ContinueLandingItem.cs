/*
 * Renders one reward cell: it shows the given coin amount plus any sign bonus, picks the
 * background sprite for today or another day, and greys the cell out once its reward has been
 * collected. Callers call UpdateUI whenever the cell's state changes. The first call stores the
 * text colour so that later calls for uncollected cells can restore it after grey has been
 * applied.
 */
using Torvator;
using UnityEngine.UI;
using UnityEngine;

namespace Telnoza.Game.SDK
{
    public class ContinueLandingItem : MonoBehaviour
    {
        public GameObject RedPacket;
        public GameObject Got;

        public Sprite[] bgSprites;

        public Text TxtCoin;
        public Image Day7Desc;
        public Image Day7Img;
        public Image Day7Light;
        
        public GameObject GoStar;
        public Material uiGrayMaterial;

        /// <summary>
        /// Guards coinColor so the text colour is stored only once, before any call sets it to
        /// grey; storing it later could record Color.gray as the normal colour.
        /// </summary>
        private bool coinColorSaved;
        private Color coinColor;
        
        public void UpdateUI(bool hasGot, int coin, bool isToday)
        {
            if (!coinColorSaved)
            {
                coinColor = TxtCoin.color;
                coinColorSaved = true;
            }
            // The bonus is the sign info's ad_coin, or zero when there is no sign info; e.g. coin
            // 100 with ad_coin 50 displays "150".
            int signCoin = 0;
            if (WithDrawManager.Instance.info.GetSignInfo() != null)
            {
                signCoin = WithDrawManager.Instance.info.GetSignInfo().ad_coin;
            }
            TxtCoin.text = (coin + signCoin).ToString();
            // Index 1 is today's background and 0 is any other day, so bgSprites needs at least
            // two entries.
            GetComponent<Image>().sprite = bgSprites[isToday ? 1 : 0];

            if (hasGot)
            {
                Got.SetActive(true);
                GetComponent<Image>().material = uiGrayMaterial;
                RedPacket.GetComponent<Image>().material = uiGrayMaterial;
                TxtCoin.color = Color.gray;
                // The three Day7 images are optional, and they are changed only when all three are
                // assigned.
                if (Day7Desc != null && Day7Img != null && Day7Light != null)
                {
                    Day7Desc.material = uiGrayMaterial;
                    Day7Img.material = uiGrayMaterial;
                    Day7Light.material = uiGrayMaterial;
                }
            }
            else
            {
                Got.SetActive(false);
                // A null material returns each Image to its default rendering, which undoes the
                // grey set on the collected path.
                GetComponent<Image>().material = null;
                RedPacket.GetComponent<Image>().material = null;
                TxtCoin.color = coinColor;
                if (Day7Desc != null && Day7Img != null && Day7Light != null)
                {
                    Day7Desc.material = null;
                    Day7Img.material = null;
                    Day7Light.material = null;
                }
            }

            // The star shows only on today's cell while it is still uncollected.
            GoStar.SetActive(isToday && !hasGot);
        }
    }
}
